/*
 * Dialog that asks for a column format string. OK is enabled only while the trimmed text is not
 * empty. The Documentation link starts the help index file once and stores the process; later
 * clicks bring that process's window to the front. The stored process is cleared when it exits, so
 * the next click starts it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class CustomFormatDialog : Form
	{
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		
		/// <summary>
		/// Null while no help process is being tracked; it is set after a successful start and
		/// reset to null by OnHelpProcessExited.
		/// </summary>
		private Process helpProcess;
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxFormat;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.LinkLabel linkLabel;

		private System.ComponentModel.Container components;

		public CustomFormatDialog()
		{
			this.InitializeComponent();
			this.helpProcess = null;
			// The format box starts empty and raises no TextChanged at construction, so this call
			// is what disables OK at first.
			this.UpdateOKButton();
		}

		protected override void Dispose( bool disposing)
		{
			if( disposing)
			{
				if( components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxFormat = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.linkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter column format. See documentation for details.";
			// 
			// textBoxFormat
			// 
			this.textBoxFormat.Location = new System.Drawing.Point(16, 72);
			this.textBoxFormat.Name = "textBoxFormat";
			this.textBoxFormat.Size = new System.Drawing.Size(232, 20);
			this.textBoxFormat.TabIndex = 1;
			this.textBoxFormat.Text = "";
			this.textBoxFormat.TextChanged += new EventHandler( this.OnTextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(40, 104);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(136, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// linkLabel
			// 
			this.linkLabel.Location = new System.Drawing.Point(184, 48);
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.Size = new System.Drawing.Size(72, 16);
			this.linkLabel.TabIndex = 4;
			this.linkLabel.TabStop = true;
			this.linkLabel.Text = "Documentation";
			this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler( this.OnLinkLabelClicked);
			// 
			// CustomFormatDialog
			// 

			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(266, 143);
			this.Controls.Add( this.linkLabel);
			this.Controls.Add( this.buttonCancel);
			this.Controls.Add( this.buttonOK);
			this.Controls.Add( this.textBoxFormat);
			this.Controls.Add( this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomFormatDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Column Format";
			this.ResumeLayout(false);
		}

		public string Format
		{
			get
			{
				// Trimmed, so input made only of spaces counts as empty and keeps OK disabled.
				return textBoxFormat.Text.Trim();
			}
			set
			{
				textBoxFormat.Text = value;
			}
		}

		private void OnTextChanged( object sender, EventArgs e)
		{
			this.UpdateOKButton();
		}

		private void OnLinkLabelClicked( object sender, LinkLabelLinkClickedEventArgs e)
		{
			if( helpProcess == null)
			{
				string file = Framework.Installation.HelpDir.FullName + "\\index.html";
				
				try
				{
					// Process.Start can return null when the file is opened without starting a new
					// process. The field then stays null, and the next click starts the file
					// again.
					helpProcess = Process.Start( file);
					if( helpProcess != null)
					{
						// Exited is raised only after EnableRaisingEvents is set to true.
						helpProcess.EnableRaisingEvents = true;
						helpProcess.Exited += new EventHandler( OnHelpProcessExited);
					}
				}
				catch (Exception ex)
				{
					if( Trace.IsLevelEnabled( TraceLevel.Error))
					{
						Trace.WriteLine( ex.ToString());
					}
					MessageBox.Show( this, "Failed to find documentation file: " + file, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				SetForegroundWindow( helpProcess.MainWindowHandle);
			}
		}
		
		private void UpdateOKButton()
		{
			this.buttonOK.Enabled = (this.Format != "");
		}
		
		private void OnHelpProcessExited( object sender, EventArgs e)
		{
			this.helpProcess = null;
		}
	}
}
