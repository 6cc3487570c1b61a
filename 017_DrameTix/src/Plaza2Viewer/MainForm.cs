/*
 * Shows a read-only window with three tabs, all filled from one snapshot of a Plaza2 cache.
 * AttachPlaza must be called before the form is shown, because OnShown uses plaza2 without a null
 * check and would otherwise throw a NullReferenceException. On first display, session, order and
 * trade data go to the portfolio browser, and two groups of holdings, quotes and securities go to
 * the two security browsers. Four array lengths are written to the status bar. The rest is
 * designer-style layout plus an Exit menu item that closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrameTix.RTS;
using AccountModel;

namespace Plaza2Viewer
{
	internal class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by AttachPlaza and read only in OnShown, so replacing it after the form is
		/// shown does not change what is displayed.
		/// </summary>
		private Plaza2 plaza2;
		/// <summary>
		/// Dispose releases this only when it is non-null, and InitializeComponent never assigns
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_File;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_FileExit;
		private System.Windows.Forms.StatusStrip status_strip;
		private System.Windows.Forms.ToolStripStatusLabel status_label;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageCommonInf;
		private System.Windows.Forms.TabPage tabPageSessions;
		private InstrumentBrowser.PortfolioBrowser commonInformation1;
		private System.Windows.Forms.TabPage tabPageInstruments;
		private SecuritiesBrowser.SecurityBrowserControl Sessions_list;
		private SecuritiesBrowser.SecurityBrowserControl Instruments_list;

		// ---------------------------------------------------------------------------

		public MainForm ()
		{
			InitializeComponent ();
		}

		// ---------------------------------------------------------------------------

		public void AttachPlaza (Plaza2 p)
		{
			// Only stores the reference; nothing is loaded until the form is shown.
			plaza2 = p;
		}

		// ---------------------------------------------------------------------------

		protected override void OnShown (EventArgs e)
		{
			// A single snapshot feeds every view, so all tabs and the status counts describe the
			// same state of the cache.
			AccountData info = plaza2.SnapshotCacheData ();
			commonInformation1.LoadTree (info.sessions, info.orders, info.trades);
			// The Sessions tab gets the primary holdings, quotes and securities, and the
			// Instruments tab below gets the secondary ones.
			Sessions_list.PopulateTree (info.holdings, info.quotes, info.securities);
			Instruments_list.PopulateTree (info.secondaryHoldings, info.secondaryQuotes, info.secondarySecurities);
			// The four counts come from orders, trades, securities and secondarySecurities, in
			// that order; a null array among them would throw here.
			status_label.Text = String.Format ("Sessions items={0}, Futinfo items={1}, Optinfo items={2}, Trade Sessions items={3}",
				info.orders.Length, info.trades.Length, info.securities.Length, info.secondarySecurities.Length);
			// The base call comes last, so the Shown event fires only after the views are filled.
			base.OnShown (e);
		}

		// ---------------------------------------------------------------------------

		private void ToolStripMenuItem_File_Click (object sender, EventArgs e)
		{
			// Wired only to the nested Exit item; the File item itself has no Click handler.
			this.Close ();
		}

		// ---------------------------------------------------------------------------

		protected override void Dispose (bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		// ---------------------------------------------------------------------------

		private void InitializeComponent ()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip ();
			this.ToolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem ();
			this.ToolStripMenuItem_FileExit = new System.Windows.Forms.ToolStripMenuItem ();
			this.status_strip = new System.Windows.Forms.StatusStrip ();
			this.status_label = new System.Windows.Forms.ToolStripStatusLabel ();
			this.tabControl1 = new System.Windows.Forms.TabControl ();
			this.tabPageCommonInf = new System.Windows.Forms.TabPage ();
			this.commonInformation1 = new InstrumentBrowser.PortfolioBrowser ();
			this.tabPageSessions = new System.Windows.Forms.TabPage ();
			this.Sessions_list = new SecuritiesBrowser.SecurityBrowserControl ();
			this.tabPageInstruments = new System.Windows.Forms.TabPage ();
			this.Instruments_list = new SecuritiesBrowser.SecurityBrowserControl ();
			// Layout is suspended on every container while children and sizes are set, and resumed
			// at the end, so layout runs once instead of after each property change.
			this.menuStrip1.SuspendLayout ();
			this.status_strip.SuspendLayout ();
			this.tabControl1.SuspendLayout ();
			this.tabPageCommonInf.SuspendLayout ();
			this.tabPageSessions.SuspendLayout ();
			this.tabPageInstruments.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_File});
			this.menuStrip1.Location = new System.Drawing.Point (0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size (924, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ToolStripMenuItem_File
			// 
			this.ToolStripMenuItem_File.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_FileExit});
			this.ToolStripMenuItem_File.Name = "ToolStripMenuItem_File";
			this.ToolStripMenuItem_File.Size = new System.Drawing.Size (37, 20);
			this.ToolStripMenuItem_File.Text = "File";
			// 
			// ToolStripMenuItem_FileExit
			// 
			this.ToolStripMenuItem_FileExit.Name = "ToolStripMenuItem_FileExit";
			this.ToolStripMenuItem_FileExit.Size = new System.Drawing.Size (103, 22);
			this.ToolStripMenuItem_FileExit.Text = "Exit";
			// The only event wiring in the form; Exit sits under File through the AddRange above.
			this.ToolStripMenuItem_FileExit.Click += new System.EventHandler (this.ToolStripMenuItem_File_Click);
			// 
			// status_strip
			// 
			this.status_strip.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.status_label});
			this.status_strip.Location = new System.Drawing.Point (0, 492);
			this.status_strip.Name = "status_strip";
			this.status_strip.Size = new System.Drawing.Size (924, 22);
			this.status_strip.TabIndex = 1;
			this.status_strip.Text = "status_strip";
			// 
			// status_label
			// 
			this.status_label.AutoSize = false;
			this.status_label.Name = "status_label";
			this.status_label.Size = new System.Drawing.Size (909, 17);
			this.status_label.Spring = true;
			this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add (this.tabPageCommonInf);
			this.tabControl1.Controls.Add (this.tabPageSessions);
			this.tabControl1.Controls.Add (this.tabPageInstruments);
			// Fill docking gives the tabs the space between the two strips: a client height of
			// 514, less 24 for the menu and 22 for the status strip, leaves the 468 set below.
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point (0, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size (924, 468);
			this.tabControl1.TabIndex = 3;
			// 
			// tabPageCommonInf
			// 
			this.tabPageCommonInf.Controls.Add (this.commonInformation1);
			// The page size of 916 x 442 is the tab control's 924 x 468 less 8 and 26 pixels for
			// the border and tab headers, starting at offset (4, 22); docking recomputes it at run
			// time anyway.
			this.tabPageCommonInf.Location = new System.Drawing.Point (4, 22);
			this.tabPageCommonInf.Name = "tabPageCommonInf";
			this.tabPageCommonInf.Size = new System.Drawing.Size (916, 442);
			this.tabPageCommonInf.TabIndex = 0;
			this.tabPageCommonInf.Text = "Common information";
			this.tabPageCommonInf.UseVisualStyleBackColor = true;
			// 
			// commonInformation1
			// 
			this.commonInformation1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commonInformation1.Location = new System.Drawing.Point (0, 0);
			this.commonInformation1.Name = "commonInformation1";
			this.commonInformation1.Size = new System.Drawing.Size (916, 442);
			this.commonInformation1.TabIndex = 0;
			// 
			// tabPageSessions
			// 
			this.tabPageSessions.Controls.Add (this.Sessions_list);
			this.tabPageSessions.Location = new System.Drawing.Point (4, 22);
			this.tabPageSessions.Name = "tabPageSessions";
			this.tabPageSessions.Size = new System.Drawing.Size (916, 442);
			this.tabPageSessions.TabIndex = 1;
			this.tabPageSessions.Text = "Sessions";
			this.tabPageSessions.UseVisualStyleBackColor = true;
			// 
			// Sessions_list
			// 
			this.Sessions_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Sessions_list.Location = new System.Drawing.Point (0, 0);
			this.Sessions_list.Name = "Sessions_list";
			this.Sessions_list.Size = new System.Drawing.Size (916, 442);
			this.Sessions_list.TabIndex = 0;
			// 
			// tabPageInstruments
			// 
			this.tabPageInstruments.Controls.Add (this.Instruments_list);
			this.tabPageInstruments.Location = new System.Drawing.Point (4, 22);
			this.tabPageInstruments.Name = "tabPageInstruments";
			this.tabPageInstruments.Size = new System.Drawing.Size (916, 442);
			this.tabPageInstruments.TabIndex = 2;
			this.tabPageInstruments.Text = "Instruments";
			this.tabPageInstruments.UseVisualStyleBackColor = true;
			// 
			// Instruments_list
			// 
			this.Instruments_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Instruments_list.Location = new System.Drawing.Point (0, 0);
			this.Instruments_list.Name = "Instruments_list";
			this.Instruments_list.Size = new System.Drawing.Size (916, 442);
			this.Instruments_list.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (924, 514);
			// Controls added later sit lower in z-order and are docked first, so the menu and
			// status strip claim the top and bottom edges before the Fill-docked tab control takes
			// the rest. Adding them in a different order would let the tabs extend under the
			// strips.
			this.Controls.Add (this.tabControl1);
			this.Controls.Add (this.status_strip);
			this.Controls.Add (this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.MinimizeBox = false;
			this.Name = "Test_form";
			this.ShowIcon = false;
			// Not shown in the taskbar, and placed centred over its parent form when opened.
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PLAZA II";
			// The containers are resumed in the order they were suspended, passing false so layout
			// waits for the explicit PerformLayout calls on the strips and on the form.
			this.menuStrip1.ResumeLayout (false);
			this.menuStrip1.PerformLayout ();
			this.status_strip.ResumeLayout (false);
			this.status_strip.PerformLayout ();
			this.tabControl1.ResumeLayout (false);
			this.tabPageCommonInf.ResumeLayout (false);
			this.tabPageSessions.ResumeLayout (false);
			this.tabPageInstruments.ResumeLayout (false);
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
	}
}
