using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Instruments;
using DrameTix.FIX;
using DrameTix.Shared.Data.Import.TAQ;
using ListItems;
using TapeReplay;
using Instrument = DrameTix.Instruments.Instrument;

namespace DrameTix.Shared.Data.Import.NxCore
{
	public class ImportForm : global::System.Windows.Forms.Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImportForm()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetSessionFile()
		{
			return this.sessionTb.Text.Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSessionFile(string value)
		{
			this.sessionTb.Text = value;
		}

		private Instrument[] Instruments
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				List<Instrument> list = new List<Instrument>();
				foreach (object obj in this.instrumentsLv.Items)
				{
					var instrumentItem = (InstrumentItem)obj;
					list.Add(instrumentItem.GetInstrument());
				}
				return list.ToArray();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.instrumentsLv.BeginUpdate();
				this.instrumentsLv.Items.Clear();
				if (value != null)
				{
					var array = value;
					int num = 0;
					for (;;)
					{
						if (num >= array.Length)
						{
							break;
						}
						var instrument = array[num];
						this.instrumentsLv.Items.Add(new InstrumentItem(instrument));
						num++;
					}
				}
				this.instrumentsLv.EndUpdate();
			}
		}

		private bool Trades
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.tradesCb.Checked;
			}
		}

		private bool Quotes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.quotesCb.Checked;
			}
		}

		private TimeSpan? BeginTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TimeSpan? result;
				if (this.beginTp.Checked)
				{
					result = new TimeSpan?(this.beginTp.Value.TimeOfDay);
				}
				else
				{
					result = null;
				}
				return result;
			}
		}

		private TimeSpan? EndTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TimeSpan? result;
				if (this.endTp.Checked)
				{
					result = new TimeSpan?(this.endTp.Value.TimeOfDay);
				}
				else
				{
					result = null;
				}
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sessionBtn_Click(object sender, EventArgs e)
		{
			this.openFileDialog.FileName = this.GetSessionFile();
			if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.SetSessionFile(this.openFileDialog.FileName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void browseBtn_Click(object sender, EventArgs e)
		{
			List<string> symbols = new List<string>();
			foreach (Instrument instrument in this.Instruments)
			{
				symbols.Add(((FIXInstrument)instrument).Symbol);
			}
			BrowseSymbolForm browseForm = new BrowseSymbolForm();
			browseForm.SelectedSymbols = symbols.ToArray();
			if (browseForm.ShowDialog(this) == DialogResult.OK)
			{
				List<Instrument> instruments = new List<Instrument>();
				foreach (string symbol in browseForm.SelectedSymbols)
				{
					instruments.Add(InstrumentManager.Instruments[symbol]);
				}
				this.Instruments = instruments.ToArray();
			}
			browseForm.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void importBtn_Click(object sender, EventArgs e)
		{
			List<string> errors = new List<string>();
			if (string.IsNullOrWhiteSpace(this.GetSessionFile()))
			{
				errors.Add(StringTable.StringLookup.GetString(21484));
			}
			if (this.Instruments.Length == 0)
			{
				errors.Add(StringTable.StringLookup.GetString(21540));
			}
			if (!this.Trades && !this.Quotes)
			{
				errors.Add(StringTable.StringLookup.GetString(21602));
			}
			if (errors.Count > 0)
			{
				MessageBox.Show(this, string.Join(Environment.NewLine, errors), StringTable.StringLookup.GetString(21682), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			ReplayForm replayForm = new ReplayForm();
			replayForm.Configure(this.GetSessionFile(), this.Instruments, this.Trades, this.Quotes, this.BeginTime, this.EndTime);
			replayForm.ShowDialog(this);
			replayForm.Dispose();
			base.Close();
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
			this.components = new global::System.ComponentModel.Container();
			var componentResourceManager = new ComponentResourceManager(typeof(ImportForm));
			this.openFileDialog = new global::System.Windows.Forms.OpenFileDialog();
			this.sessionLbl = new global::System.Windows.Forms.Label();
			this.sessionTb = new global::System.Windows.Forms.TextBox();
			this.sessionBtn = new global::System.Windows.Forms.Button();
			this.instrumentsGb = new global::System.Windows.Forms.GroupBox();
			this.instrumentsLv = new global::System.Windows.Forms.ListView();
			this.imageList = new global::System.Windows.Forms.ImageList(this.components);
			this.browseBtn = new global::System.Windows.Forms.Button();
			this.tradesCb = new global::System.Windows.Forms.CheckBox();
			this.quotesCb = new global::System.Windows.Forms.CheckBox();
			this.importBtn = new global::System.Windows.Forms.Button();
			this.cancelBtn = new global::System.Windows.Forms.Button();
			this.beginTp = new global::System.Windows.Forms.DateTimePicker();
			this.endTp = new global::System.Windows.Forms.DateTimePicker();
			this.instrumentsGb.SuspendLayout();
			base.SuspendLayout();
			this.openFileDialog.Filter = StringTable.StringLookup.GetString(21716);
			this.sessionLbl.Location = new global::System.Drawing.Point(16, 16);
			this.sessionLbl.Name = "Label1";
			this.sessionLbl.Size = new global::System.Drawing.Size(53, 20);
			this.sessionLbl.TabIndex = 0;
			this.sessionLbl.Text = "Session:";
			this.sessionLbl.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.sessionTb.Location = new global::System.Drawing.Point(75, 16);
			this.sessionTb.Name = "sessionTb";
			this.sessionTb.ReadOnly = true;
			this.sessionTb.Size = new global::System.Drawing.Size(335, 20);
			this.sessionTb.TabIndex = 1;
			this.sessionBtn.Location = new global::System.Drawing.Point(430, 16);
			this.sessionBtn.Name = "sessionBtn";
			this.sessionBtn.Size = new global::System.Drawing.Size(37, 20);
			this.sessionBtn.TabIndex = 2;
			this.sessionBtn.Text = "...";
			this.sessionBtn.UseVisualStyleBackColor = true;
			this.sessionBtn.Click += this.sessionBtn_Click;
			this.instrumentsGb.Controls.Add(this.instrumentsLv);
			this.instrumentsGb.Location = new global::System.Drawing.Point(20, 64);
			this.instrumentsGb.Name = "instrumentsGb";
			this.instrumentsGb.Size = new global::System.Drawing.Size(388, 203);
			this.instrumentsGb.TabIndex = 3;
			this.instrumentsGb.TabStop = false;
			this.instrumentsGb.Text = "Instruments";
			this.instrumentsLv.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.instrumentsLv.HideSelection = false;
			this.instrumentsLv.Location = new global::System.Drawing.Point(3, 16);
			this.instrumentsLv.Name = "instrumentsLv";
			this.instrumentsLv.ShowGroups = false;
			this.instrumentsLv.Size = new global::System.Drawing.Size(382, 184);
			this.instrumentsLv.SmallImageList = this.imageList;
			this.instrumentsLv.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			this.instrumentsLv.TabIndex = 0;
			this.instrumentsLv.UseCompatibleStateImageBehavior = false;
			this.instrumentsLv.View = global::System.Windows.Forms.View.List;
			this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.StringLookup.GetString(21920));
			this.imageList.TransparentColor = global::System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, StringTable.StringLookup.GetString(21976));
			this.browseBtn.Location = new global::System.Drawing.Point(420, 72);
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.Size = new global::System.Drawing.Size(64, 22);
			this.browseBtn.TabIndex = 4;
			this.browseBtn.Text = "Browse...";
			this.browseBtn.UseVisualStyleBackColor = true;
			this.browseBtn.Click += this.browseBtn_Click;
			this.tradesCb.Checked = true;
			this.tradesCb.CheckState = global::System.Windows.Forms.CheckState.Checked;
			this.tradesCb.Location = new global::System.Drawing.Point(24, 284);
			this.tradesCb.Name = "tradesCb";
			this.tradesCb.Size = new global::System.Drawing.Size(71, 20);
			this.tradesCb.TabIndex = 5;
			this.tradesCb.Text = "Trades";
			this.tradesCb.UseVisualStyleBackColor = true;
			this.quotesCb.Checked = true;
			this.quotesCb.CheckState = global::System.Windows.Forms.CheckState.Checked;
			this.quotesCb.Location = new global::System.Drawing.Point(24, 310);
			this.quotesCb.Name = "quotesCb";
			this.quotesCb.Size = new global::System.Drawing.Size(71, 20);
			this.quotesCb.TabIndex = 6;
			this.quotesCb.Text = "Quotes";
			this.quotesCb.UseVisualStyleBackColor = true;
			this.importBtn.Location = new global::System.Drawing.Point(301, 405);
			this.importBtn.Name = "importBtn";
			this.importBtn.Size = new global::System.Drawing.Size(80, 24);
			this.importBtn.TabIndex = 7;
			this.importBtn.Text = "Import";
			this.importBtn.UseVisualStyleBackColor = true;
			this.importBtn.Click += this.importBtn_Click;
			this.cancelBtn.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new global::System.Drawing.Point(387, 405);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new global::System.Drawing.Size(80, 24);
			this.cancelBtn.TabIndex = 8;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.beginTp.CustomFormat = "";
			this.beginTp.Format = global::System.Windows.Forms.DateTimePickerFormat.Time;
			this.beginTp.Location = new global::System.Drawing.Point(22, 340);
			this.beginTp.Name = "beginTp";
			this.beginTp.ShowCheckBox = true;
			this.beginTp.ShowUpDown = true;
			this.beginTp.Size = new global::System.Drawing.Size(101, 20);
			this.beginTp.TabIndex = 9;
			this.beginTp.Value = new global::System.DateTime(
				2012,
				7,
				15,
				9,
				30,
				0,
				0);
			this.endTp.Format = global::System.Windows.Forms.DateTimePickerFormat.Time;
			this.endTp.Location = new global::System.Drawing.Point(22, 366);
			this.endTp.Name = "endTp";
			this.endTp.ShowCheckBox = true;
			this.endTp.ShowUpDown = true;
			this.endTp.Size = new global::System.Drawing.Size(101, 20);
			this.endTp.TabIndex = 10;
			this.endTp.Value = new global::System.DateTime(
				2012,
				7,
				15,
				16,
				0,
				0,
				0);
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			base.ClientSize = new global::System.Drawing.Size(497, 445);
			base.Controls.Add(this.endTp);
			base.Controls.Add(this.beginTp);
			base.Controls.Add(this.cancelBtn);
			base.Controls.Add(this.importBtn);
			base.Controls.Add(this.quotesCb);
			base.Controls.Add(this.tradesCb);
			base.Controls.Add(this.browseBtn);
			base.Controls.Add(this.instrumentsGb);
			base.Controls.Add(this.sessionBtn);
			base.Controls.Add(this.sessionTb);
			base.Controls.Add(this.sessionLbl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "ImportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import quote and trade data from NxCore session file";
			this.instrumentsGb.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private global::System.ComponentModel.IContainer components;

		private global::System.Windows.Forms.OpenFileDialog openFileDialog;

		private global::System.Windows.Forms.Label sessionLbl;

		private global::System.Windows.Forms.TextBox sessionTb;

		private global::System.Windows.Forms.Button sessionBtn;

		private global::System.Windows.Forms.GroupBox instrumentsGb;

		private global::System.Windows.Forms.ListView instrumentsLv;

		private global::System.Windows.Forms.ImageList imageList;

		private global::System.Windows.Forms.Button browseBtn;

		private global::System.Windows.Forms.CheckBox tradesCb;

		private global::System.Windows.Forms.CheckBox quotesCb;

		private global::System.Windows.Forms.Button importBtn;

		private global::System.Windows.Forms.Button cancelBtn;

		private global::System.Windows.Forms.DateTimePicker beginTp;

		private global::System.Windows.Forms.DateTimePicker endTp;
	}
}
