/*
 * Runs a CSV import from a wizard page: it lists the chosen files, lets the user start, pause,
 * stop or restart an import engine from a toolbar, and mirrors the engine's progress, errors and
 * per-file status in the list and two progress bars. BeforeLoad must run first, because it fetches
 * the engine and subscribes to its events, and the CanBack, CanClose and button handlers all use
 * that engine. The engine raises its events possibly off the UI thread, so each handler re-enters
 * itself on the UI thread before touching controls. ChangeState keeps the toolbar buttons in step
 * with the engine state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Resources;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class ImportPage : WizardPage
	{

		/// <summary>
		/// Null until BeforeLoad runs; CanBack and CanClose dereference it.
		/// </summary>
		private Engine engine;

		private ToolBar toolBar;
		private ImageList imageList;
		private ToolBarButton toolBarButton1;
		private ToolBarButton toolBarButton2;
		private ToolBarButton toolBarButton3;
		private ImageList itemImageList;
		private ListView listView;
		private ColumnHeader columnHeaderFileName;
		private ColumnHeader columnHeaderObjectCount;
		private ColumnHeader columnHeaderFileStatus;
		private GroupBox groupBox1;
		private Panel panel1;
		private ProgressBar progressBar;
		private Label label1;
		private Panel panel2;
		private ProgressBar fileProgressBar;
		private Label label2;
		private ToolBarButton toolBarButton4;
		private ToolBarButton toolBarButtonStart;
		private System.ComponentModel.IContainer components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImportPage()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(ImportPage));
			this.toolBar = new ToolBar();
			this.toolBarButtonStart = new ToolBarButton();
			this.toolBarButton1 = new ToolBarButton();
			this.toolBarButton2 = new ToolBarButton();
			this.toolBarButton4 = new ToolBarButton();
			this.toolBarButton3 = new ToolBarButton();
			this.imageList = new ImageList(this.components);
			this.itemImageList = new ImageList(this.components);
			this.listView = new ListView();
			this.columnHeaderFileName = new ColumnHeader();
			this.columnHeaderObjectCount = new ColumnHeader();
			this.columnHeaderFileStatus = new ColumnHeader();
			this.groupBox1 = new GroupBox();
			this.panel1 = new Panel();
			this.progressBar = new ProgressBar();
			this.label1 = new Label();
			this.panel2 = new Panel();
			this.fileProgressBar = new ProgressBar();
			this.label2 = new Label();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			this.toolBar.Appearance = ToolBarAppearance.Flat;
			ToolBarButton[] buttons = new ToolBarButton[5]
			{
				this.toolBarButtonStart,
				this.toolBarButton1,
				this.toolBarButton2,
				this.toolBarButton4,
				this.toolBarButton3
			};
			this.toolBar.Buttons.AddRange(buttons);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new Point(0, 0);
			this.toolBar.Name = StringTable.StringLookup.GetString(13906);
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new Size(488, 28);
			this.toolBar.TabIndex = 3;
			this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
			this.toolBarButtonStart.ImageIndex = 0;
			this.toolBarButtonStart.ToolTipText = StringTable.StringLookup.GetString(13924);
			this.toolBarButton1.ImageIndex = 1;
			this.toolBarButton1.ToolTipText = StringTable.StringLookup.GetString(13938);
			this.toolBarButton2.ImageIndex = 2;
			this.toolBarButton2.ToolTipText = StringTable.StringLookup.GetString(11612);
			this.toolBarButton4.Style = ToolBarButtonStyle.Separator;
			this.toolBarButton3.ImageIndex = 3;
			this.toolBarButton3.ToolTipText = StringTable.StringLookup.GetString(13952);
			this.imageList.ImageSize = new Size(16, 16);
			this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.StringLookup.GetString(10024));
			this.imageList.TransparentColor = Color.Transparent;
			this.itemImageList.ImageSize = new Size(16, 16);
			this.itemImageList.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.StringLookup.GetString(13986));
			this.itemImageList.TransparentColor = Color.Transparent;
			this.listView.BorderStyle = BorderStyle.None;
			ColumnHeader[] values = new ColumnHeader[3]
			{
				this.columnHeaderFileName,
				this.columnHeaderObjectCount,
				this.columnHeaderFileStatus
			};
			this.listView.Columns.AddRange(values);
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listView.Location = new Point(0, 92);
			this.listView.Name = StringTable.StringLookup.GetString(14028);
			this.listView.Size = new Size(488, 348);
			this.listView.SmallImageList = this.itemImageList;
			this.listView.Sorting = SortOrder.Ascending;
			this.listView.TabIndex = 1;
			this.listView.View = View.Details;
			this.columnHeaderFileName.Text = StringTable.StringLookup.GetString(14048);
			this.columnHeaderFileName.Width = 108;
			this.columnHeaderObjectCount.Text = StringTable.StringLookup.GetString(14060);
			this.columnHeaderObjectCount.TextAlign = HorizontalAlignment.Right;
			this.columnHeaderObjectCount.Width = 91;
			this.columnHeaderFileStatus.Text = StringTable.StringLookup.GetString(14076);
			this.columnHeaderFileStatus.TextAlign = HorizontalAlignment.Right;
			this.columnHeaderFileStatus.Width = 92;
			Control.ControlCollection controls = this.groupBox1.Controls;
			Control[] array = new Control[2]
			{
				this.panel1,
				this.panel2
			};
			controls.AddRange(array);
			this.groupBox1.Dock = DockStyle.Top;
			this.groupBox1.Location = new Point(0, 28);
			this.groupBox1.Name = StringTable.StringLookup.GetString(470);
			this.groupBox1.Size = new Size(488, 64);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = StringTable.StringLookup.GetString(14104);
			Control.ControlCollection controls2 = this.panel1.Controls;
			Control[] array2 = new Control[2]
			{
				this.progressBar,
				this.label1
			};
			controls2.AddRange(array2);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(3, 36);
			this.panel1.Name = StringTable.StringLookup.GetString(972);
			this.panel1.Size = new Size(482, 20);
			this.panel1.TabIndex = 1;
			this.progressBar.Dock = DockStyle.Fill;
			this.progressBar.Location = new Point(80, 0);
			this.progressBar.Name = StringTable.StringLookup.GetString(14124);
			this.progressBar.Size = new Size(402, 20);
			this.progressBar.TabIndex = 1;
			this.label1.Dock = DockStyle.Left;
			this.label1.Location = new Point(0, 0);
			this.label1.Name = StringTable.StringLookup.GetString(3620);
			this.label1.Size = new Size(80, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = StringTable.StringLookup.GetString(14154);
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			Control.ControlCollection controls3 = this.panel2.Controls;
			Control[] array3 = new Control[2]
			{
				this.fileProgressBar,
				this.label2
			};
			controls3.AddRange(array3);
			this.panel2.Dock = DockStyle.Top;
			this.panel2.Location = new Point(3, 16);
			this.panel2.Name = StringTable.StringLookup.GetString(42);
			this.panel2.Size = new Size(482, 20);
			this.panel2.TabIndex = 0;
			this.fileProgressBar.Dock = DockStyle.Fill;
			this.fileProgressBar.Location = new Point(80, 0);
			this.fileProgressBar.Name = StringTable.StringLookup.GetString(14168);
			this.fileProgressBar.Size = new Size(402, 20);
			this.fileProgressBar.TabIndex = 1;
			this.label2.Dock = DockStyle.Left;
			this.label2.Location = new Point(0, 0);
			this.label2.Name = StringTable.StringLookup.GetString(3586);
			this.label2.Size = new Size(80, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = StringTable.StringLookup.GetString(14202);
			this.label2.TextAlign = ContentAlignment.MiddleCenter;
			Control.ControlCollection controls4 = this.Controls;
			Control[] array4 = new Control[3]
			{
				this.listView,
				this.groupBox1,
				this.toolBar
			};
			controls4.AddRange(array4);
			this.Name = StringTable.StringLookup.GetString(14230);
			this.Size = new Size(488, 440);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Going back is allowed only while no import is running or paused.
		/// </summary>
		public override bool CanBack
		{
			get
			{
				return engine.State == EngineState.Stopped || engine.State == EngineState.Finished;
			}
		}

		/// <summary>
		/// This page never offers Next.
		/// </summary>
		public override bool CanNext
		{
			get
			{
				return false;
			}
		}

		public override bool CanClose
		{
			get
			{
				return engine.State == EngineState.Stopped || engine.State == EngineState.Finished;
			}
		}

		public override string Title
		{
			get
			{
				return StringTable.StringLookup.GetString(14254);
			}
		}

		/// <summary>
		/// The total bar's Maximum is set to the file count, so TotalProgress values must fall
		/// within 0 to that count or setting Value throws. The engine is chosen by the template's
		/// data type and handlers are subscribed on every call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BeforeLoad()
		{
			this.listView.BeginUpdate();
			this.listView.Items.Clear();
			FileInfo[] files = settings.Files;
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo file = files[i];
				this.listView.Items.Add((ListViewItem)new FileViewItem(file));
			}
			this.listView.EndUpdate();
			this.fileProgressBar.Value = 0;
			this.progressBar.Maximum = settings.Files.Length;
			this.progressBar.Value = 0;
			this.engine = Engine.GetEngine(settings.Template.DataOptions.DataType);
			this.engine.StateChanged += new EventHandler(engine_StateChanged);
			this.engine.Error += new ErrorEventHandler(engine_Error);
			this.engine.TotalProgress += new ProgressEventHandler(engine_TotalProgress);
			this.engine.CurrentFileProgress += new ProgressEventHandler(engine_CurrentFileProgress);
			this.engine.FileStatusChanged += new FileEventHandler(engine_FileStatusChanged);
			// Sets the buttons for whatever state the new engine is already in.
			this.ChangeState();
		}

		/// <summary>
		/// Leaving the page, by Back here or by Close below, always calls Finish on the engine.
		/// </summary>
		public override void BeforeBack()
		{
			this.engine.Finish();
		}

		public override void BeforeClose()
		{
			this.engine.Finish();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.toolBarButtonStart)
			{
				StartImport(true);
				return;
			}
			if (e.Button == this.toolBarButton1)
			{
				PauseImport();
				return;
			}
			if (e.Button == this.toolBarButton2)
			{
				StopImport();
				return;
			}
			if (e.Button == this.toolBarButton3)
			{
				StartImport(false);
				return;
			}
			// Any button other than the four action buttons throws.
			throw new NotSupportedException(StringTable.StringLookup.GetString(14288));
		}

		/// <summary>
		/// When paused, Start resumes with Continue, ignoring the flag and leaving the list as is.
		/// Otherwise every row is reset to Waiting with an object count of -1 before the engine is
		/// started with the same file array the list was built from.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartImport(bool test)
		{
			if (this.engine.State == EngineState.Paused)
			{
				this.engine.Continue();
				return;
			}
			this.listView.BeginUpdate();
			foreach (FileViewItem item in this.listView.Items)
			{
				item.SetFileStatus(FileStatus.Waiting);
				item.SetObjectCount(-1);
			}
			this.listView.EndUpdate();
			this.engine.Start(settings.Files, settings.Template, test);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopImport()
		{
			this.engine.Stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PauseImport()
		{
			this.engine.Pause();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void engine_StateChanged(object sender, EventArgs e)
		{
			// Invoke is synchronous, so the raising thread waits until the UI thread has handled
			// the event.
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(engine_StateChanged), new object[2] { sender, e });
			}
			else
			{
				this.ChangeState();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChangeState()
		{
			// Stopped and Finished enable Start and button3. Running enables Pause and Stop.
			// Paused enables Start, which then resumes, and Stop.
			switch (this.engine.State)
			{
			case EngineState.Stopped:
			case EngineState.Finished:
				this.toolBarButtonStart.Enabled = true;
				this.toolBarButton1.Enabled = false;
				this.toolBarButton2.Enabled = false;
				this.toolBarButton3.Enabled = true;
				break;
			case EngineState.Running:
				this.toolBarButtonStart.Enabled = false;
				this.toolBarButton1.Enabled = true;
				this.toolBarButton2.Enabled = true;
				this.toolBarButton3.Enabled = false;
				break;
			case EngineState.Paused:
				this.toolBarButtonStart.Enabled = true;
				this.toolBarButton1.Enabled = false;
				this.toolBarButton2.Enabled = true;
				this.toolBarButton3.Enabled = false;
				break;
			default:
				// Only these four states are handled; any other state throws.
				throw new ArgumentException(StringTable.StringLookup.GetString(14338) + this.engine.State);
			}
			// CanBack and CanClose depend on the same state, so the base page is told the enabled
			// states changed.
			base.EmitButtonEnabledChanged();
		}

		/// <summary>
		/// Linear search by reference equality, since FileInfo does not overload ==. It returns
		/// null for a file not in the list, so callers need the engine to report the same FileInfo
		/// instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FileViewItem FindItem(FileInfo file)
		{
			foreach (FileViewItem item in this.listView.Items)
			{
				if (item.File == file)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The modal dialog blocks the engine thread through Invoke until the user decides. Stop
		/// halts the engine, SkipFile skips the current file, and any other result lets the engine
		/// carry on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void engine_Error(object sender, ErrorEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ErrorEventHandler(engine_Error), new object[2] { sender, e });
				return;
			}
			ErrorDialog errorDialog = new ErrorDialog();
			errorDialog.SetError(settings.Template, e);
			errorDialog.ShowDialog(this);
			switch (errorDialog.DialogResult)
			{
			case ErrorDialog.Result.Stop:
				this.engine.Stop();
				break;
			case ErrorDialog.Result.SkipFile:
				this.engine.SkipCurrentFile();
				break;
			}
			errorDialog.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void engine_TotalProgress(object sender, ProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ProgressEventHandler(engine_TotalProgress), new object[2] { sender, e });
			}
			else
			{
				this.progressBar.Value = e.Progress;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void engine_CurrentFileProgress(object sender, ProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ProgressEventHandler(engine_CurrentFileProgress), new object[2] { sender, e });
			}
			else
			{
				// This bar keeps the ProgressBar default range of 0 to 100, so per-file progress
				// must stay in it.
				this.fileProgressBar.Value = e.Progress;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void engine_FileStatusChanged(object sender, FileEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new FileEventHandler(engine_FileStatusChanged), new object[2] { sender, e });
				return;
			}
			// The item is dereferenced without a null check.
			FileViewItem fileViewItem = this.FindItem(e.File);
			fileViewItem.SetFileStatus(e.Status);
			// Active statuses scroll the row into view, final statuses record the object count,
			// and any other status, such as Waiting, throws.
			switch (e.Status)
			{
			case FileStatus.Importing:
			case FileStatus.Testing:
				fileViewItem.EnsureVisible();
				break;
			case FileStatus.DoneOk:
			case FileStatus.DoneError:
			case FileStatus.Aborted:
				fileViewItem.SetObjectCount(e.ObjectCount);
				break;
			default:
				throw new ArgumentException(StringTable.StringLookup.GetString(14388) + e.Status);
			}
		}
	}
}
