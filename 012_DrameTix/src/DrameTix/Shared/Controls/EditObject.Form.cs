/*
 * A small dialog that shows one data object in a categorized PropertyGrid, with OK and Cancel
 * buttons. SetDataObject wraps the object and its position in a DataObjectTypeDescriptor, so the
 * grid lists the position, the time and the ViewAttribute properties.
 */
namespace DrameTix.Shared.Controls
{
    using DataObjectDescriptors;
    using DrameTix.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class EditObjectForm : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private PropertyGrid propertyGrid;
        private Panel panel3;
        private Button btnCancel;
        private Button btnOK;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditObjectForm()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.propertyGrid = new PropertyGrid();
            this.panel3 = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.propertyGrid);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = StringTable.StringLookup.GetString(0x1d6);
            this.groupBox1.Size = new Size(0xeb, 0xf9);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new Point(3, 0x10);
            this.propertyGrid.Name = StringTable.StringLookup.GetString(0xc04);
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new Size(0xe5, 230);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(3, 0xfc);
            this.panel3.Name = StringTable.StringLookup.GetString(0x2a);
            this.panel3.Size = new Size(0xeb, 0x24);
            this.panel3.TabIndex = 3;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(120, 6);
            this.btnCancel.Name = StringTable.StringLookup.GetString(0xae0);
            this.btnCancel.Size = new Size(0x3a, 0x19);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = StringTable.StringLookup.GetString(0xaf6);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x38, 6);
            this.btnOK.Name = StringTable.StringLookup.GetString(0xc20);
            this.btnOK.Size = new Size(0x3a, 0x19);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = StringTable.StringLookup.GetString(0xc36);
            this.btnOK.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0xf1, 0x123);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.panel3);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.StringLookup.GetString(0xc46);
            base.Padding = new Padding(3);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.StringLookup.GetString(0xc66);
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDataObject(DrameTix.Data.IDataObject dataObject, int position)
        {
            // Edits go straight to the object through the descriptors and the form keeps no copy,
            // so Cancel does not undo them; each call builds a fresh descriptor.
            this.propertyGrid.SelectedObject = new DataObjectTypeDescriptor(dataObject, position);
        }
    }
}
