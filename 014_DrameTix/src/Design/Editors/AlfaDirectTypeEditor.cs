/*
 * Lets a property grid edit an AlfaDirect value through a modal dialog. GetEditStyle asks for a
 * modal editor whenever a context instance exists. EditValue then opens the market browser form
 * with that instance set as its connection. The incoming value is returned unchanged, so the
 * dialog works on the connection instead of replacing the property.
 */
namespace Design.Editors
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DrameTix.AD;

    internal class AlfaDirectTypeEditor : UITypeEditor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context instance there is nothing to connect the browser to, so the
            // default style from UITypeEditor is used.
            if ((context != null) && (context.Instance != null))
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if ((context != null) && ((context.Instance != null) && (provider != null)))
            {
                IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (service != null)
                {
                    MarketBrowser.MainForm form = new MarketBrowser.MainForm();
                    // The cast requires the edited object to be an AlfaDirect; any other instance
                    // type throws InvalidCastException here.
                    form.SetConnection((AlfaDirect) context.Instance);
                    service.ShowDialog(form);
                }
                // Returned even when no editor service was found, so the property keeps its value
                // either way.
                return value;
            }
            return base.EditValue(context, provider, value);
        }
    }
}
