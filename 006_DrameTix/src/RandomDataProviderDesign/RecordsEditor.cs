/*
 * Property-grid editor that opens a modal form listing a RandomDataProvider's records. For any
 * other instance it falls back to the default editor behaviour.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DrameTix.Simulation;
using DrameTix.Simulation.Design;
using RandomDataProviderDialog;

namespace RandomDataProviderDesign
{
    internal class RecordsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal style gives the grid an ellipsis button that leads to EditValue.
            if (context != null && context.Instance is RandomDataProvider)
                return UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance is RandomDataProvider && provider != null)
            {
                // If the editor service is unavailable, nothing is shown but the value is still
                // returned.
                var service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (service != null)
                {
                    var form = new RandomDataProviderForm();
                    // The provider has to be set before the dialog is shown, because the form
                    // reads its records on show.
                    form.SetProvider((RandomDataProvider)context.Instance);
                    service.ShowDialog((Form)form);
                }
                // The form only displays records, so the original value is returned unchanged.
                return value;
            }
            return base.EditValue(context, provider, value);
        }
    }
}
