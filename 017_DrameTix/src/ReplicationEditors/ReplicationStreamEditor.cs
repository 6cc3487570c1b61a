/*
 * Drop-down editor that turns a Plaza2's Streams flags into a list of checkboxes and rebuilds the
 * flags from them. FillTreeWithData fills the selector and keeps it in the selector field. After
 * base.EditValue returns, EditValue reads the checked nodes back, detaches the handler and clears
 * the field.
 */
using System;
using System.Windows.Forms.Design;
using DrameTix.RTS;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace ReplicationEditors
{
	class ReplicationStreamEditor : ObjectSelectorEditor
	{
		private Selector selector;

        protected override void FillTreeWithData(Selector selector, System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider)
        {
			if (context != null && context.Instance is Plaza2)
			{
				Plaza2 plaza = (Plaza2)context.Instance;
				this.selector = selector;
				selector.Clear();
				selector.CheckBoxes = true;
				// Cancelling every selection keeps a click from picking a single value, so only
				// the checkboxes change state.
				selector.BeforeSelect += new TreeViewCancelEventHandler(CancelSelect);
				foreach (ReplicationStream stream in Enum.GetValues(typeof(ReplicationStream)))
				{
					if ((Byte)stream != 0x0)
					{
						SelectorNode node = selector.AddNode(stream.ToString(), (Byte)stream, null);
						// A value is checked only when all its bits are set in Streams. The zero
						// value is skipped because it has no bits.
						node.Checked = ((plaza.Streams & stream) == stream);
					}
				}
				selector.SelectedNode = null;
			}
			else
			{
				base.FillTreeWithData(selector, context, provider);
			}
        }

        private void CancelSelect(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object result = base.EditValue(context, provider, value);
			if (this.selector == null)
			{
				return result;
			}
			this.selector.BeforeSelect -= new TreeViewCancelEventHandler(CancelSelect);
			Byte streams = (Byte)0;
			// ORs together the values of the checked nodes; for example, checked 0x01 and 0x04
			// give 0x05.
			foreach (SelectorNode node in this.selector.Nodes)
			{
				if (node.Checked)
				{
					streams = (Byte)(streams | (Byte)node.value);
				}
			}
			// Clearing the field makes a later edit on a non-Plaza2 instance return the base
			// result unchanged.
			this.selector = null;
			return (ReplicationStream)streams;
		}
	}
}
