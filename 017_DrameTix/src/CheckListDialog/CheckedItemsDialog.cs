/*
 * A modal dialog that shows a fixed, flat list of checkable entries and converts between their
 * checked state and a single delimited string. The constructor builds the controls through
 * INITIALIZE and then adds the entries, whose texts come from StringTable by index. Callers seed
 * the boxes with SetCheckedValue, show the dialog, and on OK read the result back with
 * GetCheckedValue. Both methods match entries only by their displayed text, so that text is the
 * only key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Lookup;
using StringSets;

namespace CheckListDialog
{
    class CheckedItemsDialog : Form
    {
        /// <summary>
        /// Owns components such as imageList, so Dispose can release them together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TreeView marketTree;
        private Button okButton;
        private Button cancelButton;
        private ImageList imageList;

        /// <summary>
        /// Walks only the top-level nodes, which are all the constructor creates, and collects the
        /// text of each checked one. The HashSet drops repeated texts before StringSetConverter
        /// joins them. With nothing checked, the empty set is what gets converted.
        /// </summary>
        public String GetCheckedValue()
        {
            HashSet<String> __values = new HashSet<String>();
            foreach (TreeNode __node in marketTree.Nodes)
            {
                if (__node.Checked)
                {
                    __values.Add(__node.Text);
                }
            }
            return StringSetConverter.ToDelimited(__values);
        }

        public void SetCheckedValue(String value)
        {
            // Every node is reassigned, so an entry missing from the parsed set becomes unchecked
            // rather than keeping its earlier state. Set members that match no node text are
            // ignored.
            ISet<String> __set = StringSetConverter.ParseSet(value);
            foreach (TreeNode __node in marketTree.Nodes)
            {
                __node.Checked = __set.Contains(__node.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from a
            // finalizer with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void INITIALIZE()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckedItemsDialog));
            this.marketTree = new System.Windows.Forms.TreeView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            // Passing the container ties the image list's lifetime to components, which Dispose
            // releases.
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // marketTree
            // 
            this.marketTree.CheckBoxes = true;
            this.marketTree.ImageIndex = 0;
            this.marketTree.ImageList = this.imageList;
            this.marketTree.Location = new System.Drawing.Point(16, 16);
            this.marketTree.Name = "marketTree";
            this.marketTree.SelectedImageIndex = 0;
            this.marketTree.ShowLines = false;
            this.marketTree.ShowNodeToolTips = true;
            // Lines, plus-minus glyphs and root lines are hidden, so the checkbox tree reads as a
            // plain checked list.
            this.marketTree.ShowPlusMinus = false;
            this.marketTree.ShowRootLines = false;
            this.marketTree.Size = new System.Drawing.Size(248, 369);
            this.marketTree.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            // The OK DialogResult set above closes the modal dialog with that result, which is
            // what callers test before reading GetCheckedValue.
            this.okButton.Location = new System.Drawing.Point(59, 400);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Closing with DialogResult.Cancel means a caller that tests for OK keeps its old
            // value.
            this.cancelButton.Location = new System.Drawing.Point(145, 400);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // CheckedItemsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // Together with AcceptButton above, this makes Enter act as OK and Escape act as
            // Cancel.
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(283, 437);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.marketTree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckedItemsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Filtered Markets";
            this.ResumeLayout(false);

        }

        public CheckedItemsDialog()
        {
            // INITIALIZE must run first, because marketTree is null until it creates the tree.
            this.INITIALIZE();
            // Entries appear in the order they are added. Each text is read from StringTable by
            // its index, and two equal texts would be treated as one by both checked-value
            // methods.
            marketTree.Nodes.Add(StringTable.GetString(22));
            marketTree.Nodes.Add(StringTable.GetString(54));
            marketTree.Nodes.Add(StringTable.GetString(88));
            marketTree.Nodes.Add(StringTable.GetString(128));
            marketTree.Nodes.Add(StringTable.GetString(170));
            marketTree.Nodes.Add(StringTable.GetString(212));
            marketTree.Nodes.Add(StringTable.GetString(256));
            marketTree.Nodes.Add(StringTable.GetString(300));
            marketTree.Nodes.Add(StringTable.GetString(340));
            marketTree.Nodes.Add(StringTable.GetString(382));
            marketTree.Nodes.Add(StringTable.GetString(424));
            marketTree.Nodes.Add(StringTable.GetString(468));
            marketTree.Nodes.Add(StringTable.GetString(512));
            marketTree.Nodes.Add(StringTable.GetString(550));
            marketTree.Nodes.Add(StringTable.GetString(594));
            marketTree.Nodes.Add(StringTable.GetString(632));
            marketTree.Nodes.Add(StringTable.GetString(666));
            marketTree.Nodes.Add(StringTable.GetString(706));
        }
    }  
}
