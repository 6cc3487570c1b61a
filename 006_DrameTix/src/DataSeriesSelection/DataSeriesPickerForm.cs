/*
 * Modal dialog listing every data series the data server reports, sorted by name. Each selection
 * change rebuilds the stored array from the selected rows and enables OK only while at least one
 * row is selected. OK or a double-click closes the dialog with an OK result, after which the
 * caller reads GetSelectedSeries.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DrameTix;
using DrameTix.Instruments;
using DrameTix.Data;
using DrameTix.FIX;

namespace DataSeriesSelection {
	internal class DataSeriesPickerForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.ListView seriesListView;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ImageList imageList;
		private IDataSeries[] selectedSeries;
		private System.ComponentModel.IContainer components;

		public DataSeriesPickerForm() {
			InitializeComponent();
		
			foreach (IDataSeries dataSeries in DataManager.Server.GetDataSeries()) {
				seriesListView.Items.Add(new DataSeriesListing.DataSeriesListItem(dataSeries));
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			} 
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSeriesPickerForm));
			buttonPanel = new System.Windows.Forms.Panel();
			cancelButton = new System.Windows.Forms.Button();
			okButton = new System.Windows.Forms.Button();
			seriesListView = new System.Windows.Forms.ListView();
			imageList = new System.Windows.Forms.ImageList(components);
			buttonPanel.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.Controls.Add(okButton);
			buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(0, 285);
			buttonPanel.Name = "panel1";
			buttonPanel.Size = new System.Drawing.Size(432, 40);
			buttonPanel.TabIndex = 0;
			// 
			// button2
			// 
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(336, 8);
			cancelButton.Name = "button2";
			cancelButton.Size = new System.Drawing.Size(72, 24);
			cancelButton.TabIndex = 1;
			cancelButton.Text = "Cancel";
			// 
			// button1
			// 
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Enabled = false;
			okButton.Location = new System.Drawing.Point(248, 8);
			okButton.Name = "button1";
			okButton.Size = new System.Drawing.Size(72, 24);
			okButton.TabIndex = 0;
			okButton.Text = "OK";
			// 
			// listView1
			// 
			seriesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			seriesListView.HideSelection = false;
			seriesListView.Location = new System.Drawing.Point(0, 0);
			seriesListView.Name = "listView1";
			seriesListView.Size = new System.Drawing.Size(432, 285);
			seriesListView.SmallImageList = imageList;
			seriesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			seriesListView.TabIndex = 1;
			seriesListView.UseCompatibleStateImageBehavior = false;
			seriesListView.View = System.Windows.Forms.View.List;
			seriesListView.DoubleClick += new EventHandler(OnSeriesDoubleClick);
			seriesListView.SelectedIndexChanged += new EventHandler(OnSeriesSelectionChanged);
			// 
			// imageList1
			// 
			imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			imageList.TransparentColor = System.Drawing.Color.Transparent;
			imageList.Images.SetKeyName(0, "");
			// 
			// MessageTypeForm
			// 
			AcceptButton = okButton;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(432, 325);
			Controls.Add(seriesListView);
			Controls.Add(buttonPanel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "MessageTypeForm";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Select Data Series";
			buttonPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

		private void OnSeriesSelectionChanged(object s, EventArgs e) {
			if (seriesListView.SelectedItems.Count > 0) {
				ArrayList arrayList = new ArrayList();
				foreach (DataSeriesListing.DataSeriesListItem item in seriesListView.SelectedItems)
					arrayList.Add((Object)item.GetDataSeries());
				// Converts to a typed array, so the caller gets IDataSeries[] rather than
				// object[].
				selectedSeries = arrayList.ToArray(typeof(IDataSeries)) as IDataSeries[];
				okButton.Enabled = true;
			} else {
				// Clearing the array makes GetSelectedSeries return null when nothing is selected.
				selectedSeries = null;
				okButton.Enabled = false;
			}
		}

		/// <summary>
		/// Closes as if OK were pressed, without checking the selection.
		/// </summary>
		private void OnSeriesDoubleClick(object s, EventArgs e) {
			DialogResult = DialogResult.OK;
			Close();
		}

		internal IDataSeries[] GetSelectedSeries() {
			return selectedSeries;
		}
	}
}
