/*
 * A fixed-size dialog that shows one contract: the caller constructs it and then calls
 * ShowContract to fill the grid. The Close button is also the CancelButton, so Escape closes the
 * dialog too.
 */
namespace ContractDetails
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using App.Contracts.Descriptors;
	using HiddenStrings;
	using global::OEC.API;

	/// <summary>
	/// Dialog showing one contract's details in a property grid with no toolbar or help pane.
	/// </summary>
	internal class ContractForm : Form
	{
		private IContainer components;

		private Panel bottomPanel;

		private Button closeButton;

		private GroupBox contractGroupBox;

		/// <summary>
		/// Stays empty until ShowContract sets SelectedObject.
		/// </summary>
		private PropertyGrid propertyGrid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContractForm()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowContract(Contract contract)
		{
			// Wrapping the contract in a descriptor lets the grid show chosen fields by category
			// instead of the raw API object's properties.
			this.propertyGrid.SelectedObject = new ContractDescriptor(contract);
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

		/// <summary>
		/// The Fill group box is added before the bottom panel so the panel docks first. The grid
		/// then fills the remaining 468 − 43 = 425 pixels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.bottomPanel = new Panel();
			this.contractGroupBox = new GroupBox();
			this.propertyGrid = new PropertyGrid();
			this.closeButton = new Button();
			this.bottomPanel.SuspendLayout();
			this.contractGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.bottomPanel.Controls.Add(this.closeButton);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new Point(0, 425);
			this.bottomPanel.Name = ResourceStrings.GetString(0);
			this.bottomPanel.Size = new Size(258, 43);
			this.bottomPanel.TabIndex = 0;
			this.contractGroupBox.Controls.Add(this.propertyGrid);
			this.contractGroupBox.Dock = DockStyle.Fill;
			this.contractGroupBox.Location = new Point(0, 0);
			this.contractGroupBox.Name = ResourceStrings.GetString(316);
			this.contractGroupBox.Size = new Size(258, 425);
			this.contractGroupBox.TabIndex = 1;
			this.contractGroupBox.TabStop = false;
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.HelpVisible = false;
			this.propertyGrid.Location = new Point(3, 16);
			this.propertyGrid.Name = ResourceStrings.GetString(338);
			this.propertyGrid.PropertySort = PropertySort.Categorized;
			this.propertyGrid.Size = new Size(252, 406);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.ToolbarVisible = false;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(168, 10);
			this.closeButton.Name = ResourceStrings.GetString(170);
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = ResourceStrings.GetString(190);
			this.closeButton.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.closeButton;
			base.ClientSize = new Size(258, 468);
			base.Controls.Add(this.contractGroupBox);
			base.Controls.Add(this.bottomPanel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = ResourceStrings.GetString(366);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = ResourceStrings.GetString(408);
			this.bottomPanel.ResumeLayout(false);
			this.contractGroupBox.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
