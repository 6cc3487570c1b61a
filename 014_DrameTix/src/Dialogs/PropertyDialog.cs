/*
 * Dialog that shows any object's properties in an unsorted PropertyGrid with no toolbar or help
 * pane. ShowObject sets the object. The only button returns DialogResult.Cancel and answers both
 * Enter and Escape.
 */
using System.Windows.Forms;
using System.ComponentModel;
using ResourceStrings;

namespace Dialogs
{
	internal class PropertyDialog : Form
	{
        IContainer components;

        Panel buttonPanel;

        GroupBox groupBox;

        Button closeButton;

        PropertyGrid propertyGrid;
		public PropertyDialog()
		{
            this.InitializeComponent();
		}
        public void ShowObject(object selectedObject)
        {
            this.propertyGrid.SelectedObject = selectedObject;
        }
		protected override void Dispose(bool disposing)
		{
            if (disposing && this.components != null)
			{
                this.components.Dispose();
			}
			base.Dispose(disposing);
		}
        void InitializeComponent()
        {
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.buttonPanel.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            this.buttonPanel.Controls.Add(this.closeButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(4, 357);
            this.buttonPanel.Name = StringTable.GetResource(1188);
            this.buttonPanel.Size = new System.Drawing.Size(261, 43);
            this.buttonPanel.TabIndex = 0;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(181, 10);
            this.closeButton.Name = StringTable.GetResource(1204);
            this.closeButton.Size = new System.Drawing.Size(62, 22);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = StringTable.GetResource(1224);
            this.closeButton.UseVisualStyleBackColor = true;
            this.groupBox.Controls.Add(this.propertyGrid);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(4, 0);
            this.groupBox.Name = StringTable.GetResource(1238);
            this.groupBox.Size = new System.Drawing.Size(261, 357);
            this.groupBox.TabIndex = 1;
            this.groupBox.TabStop = false;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(3, 16);
            this.propertyGrid.Name = StringTable.GetResource(1260);
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.Size = new System.Drawing.Size(255, 338);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(269, 400);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.GetResource(1288);
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.GetResource(1334);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
