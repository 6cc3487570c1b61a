/*
 * Dialog that shows a FIX security definition, read-only, in a property grid with a single close
 * button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DrameTix.FIX;

namespace SecurityDefinitionViews
{
	internal class SecurityDefinitionForm : Form
	{
		private IContainer components;

		private Panel buttonPanel;

		private Button closeButton;

		private PropertyGrid propertyGrid;

		public SecurityDefinitionForm()
		{
			this.InitializeComponent();
		}

		public void ShowDefinition(FIXSecurityDefinition definition)
		{
			// The grid reads properties through the descriptor's GetProperties, so it shows
			// categorized fields. Calling this again replaces the content.
			this.propertyGrid.SelectedObject = new FixDefinitionDescriptors.SecurityDefinitionTypeDescriptor(definition);
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The close button is the CancelButton and has DialogResult Cancel, so the button and Esc
		/// both close the dialog when it is shown modally.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonPanel = new Panel();
			this.closeButton = new Button();
			this.propertyGrid = new PropertyGrid();
			this.buttonPanel.SuspendLayout();
			base.SuspendLayout();
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Location = new Point(0, 410);
			this.buttonPanel.Name = StringTable.StringLookup.GetString(42);
			this.buttonPanel.Size = new System.Drawing.Size(319, 45);
			this.buttonPanel.TabIndex = 0;
			this.closeButton.Anchor = AnchorStyles.Top;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(122, 11);
			this.closeButton.Name = StringTable.StringLookup.GetString(74);
			this.closeButton.Size = new System.Drawing.Size(74, 24);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = StringTable.StringLookup.GetString(94);
			this.closeButton.UseVisualStyleBackColor = true;
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.HelpVisible = false;
			this.propertyGrid.Location = new Point(0, 0);
			this.propertyGrid.Name = StringTable.StringLookup.GetString(3076);
			this.propertyGrid.Size = new System.Drawing.Size(319, 410);
			this.propertyGrid.TabIndex = 1;
			this.propertyGrid.ToolbarVisible = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.closeButton;
			base.ClientSize = new System.Drawing.Size(319, 455);
			base.Controls.Add(this.propertyGrid);
			base.Controls.Add(this.buttonPanel);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = StringTable.StringLookup.GetString(20274);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.StringLookup.GetString(20336);
			this.buttonPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
