/*
 * Design-time editor that, for a Plaza2 instance, opens CheckedItemsDialog modally to edit a
 * string property. Other instances are left to the base UITypeEditor.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace PlazaDesign
{
    class Plaza2Editor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance is DrameTix.RTS.Plaza2)
            {
                return UITypeEditorEditStyle.Modal;
            }
            else
            {
                return base.GetEditStyle(context);
            }
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (context != null && context.Instance is DrameTix.RTS.Plaza2)
            {
                // If the host supplies no editor service, no dialog is shown and value is returned
                // unchanged.
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {
                    CheckListDialog.CheckedItemsDialog dialog = new CheckListDialog.CheckedItemsDialog();
                    // Value must be a string or null. The current string pre-checks the matching
                    // entries, and only an OK result replaces it with the newly checked set.
                    dialog.SetCheckedValue((String)value);
                    if (editorService.ShowDialog(dialog) == DialogResult.OK)
                    {
                        value = dialog.GetCheckedValue();
                    }
                }
                return value;
            }
            else
            {
                return base.EditValue(context, provider, value);
            }
        }
    }
}
