/*
 * Edits a LogCategory flags value as a list of check boxes, one for each category except Null.
 * FillTreeWithData ticks each category whose bits are all set in the edited object's current value
 * and keeps the selector. EditValue then ORs the values of the ticked nodes into the result.
 * Selection is blocked while the list is open, so only the check states matter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DrameTix;
using DrameTix.AD;

namespace LogCategoryEditors
{
    class LogCategoryEditor : ObjectSelectorEditor
    {
        /// <summary>
        /// Set by FillTreeWithData and read by EditValue after base editing returns; it is assigned
        /// only when the context carries an instance.
        /// </summary>
        ObjectSelectorEditor.Selector currentSelector;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
        {
            if (context != null && context.Instance != null)
            {
                AlfaDirect alfaDirect = (AlfaDirect)context.Instance;
                currentSelector = selector;
                selector.CheckBoxes = true;
                selector.BeforeSelect += new TreeViewCancelEventHandler(OnBeforeSelect);
                selector.Clear();
                SelectorNode node;
                foreach (LogCategory category in Enum.GetValues(typeof(LogCategory)))
                {
                    if (category != LogCategory.Null)
                    {
                        node = selector.AddNode(category.ToString(), (int)category, null);
                        // A category is checked only when all of its bits are present, e.g.
                        // current flags 5 and a category worth 4 give 5 & 4 = 4, so that box is
                        // ticked.
                        node.Checked = (alfaDirect.LogCategory & category) == category;
                    }
                }
                selector.SelectedNode = null;
            }
            else
                base.FillTreeWithData(selector, context, provider);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            base.EditValue(context, provider, value);
            // Removing the handler keeps repeated edits on the same selector from stacking copies
            // of it.
            currentSelector.BeforeSelect -= new TreeViewCancelEventHandler(OnBeforeSelect);
            int result = 0;
            foreach (SelectorNode node in currentSelector.Nodes)
            {
                if (node.Checked)
                    result |= (int)node.value;
            }
            // The result comes only from the check states, and the incoming value and the base
            // result are not used, e.g. ticked nodes worth 1 and 4 give 1 | 4 = 5.
            return (LogCategory)result;
        }

        private void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Cancels every selection attempt, so no node becomes highlighted.
            e.Cancel = true;
        }
    }
}
