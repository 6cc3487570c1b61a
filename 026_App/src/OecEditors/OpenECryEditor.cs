/*
 * Lets a property grid open a modal contract browser for a value, loading the browser from the
 * object whose property is being edited.
 */
namespace OecEditors {
	using OecContractBrowser;
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;

	internal class OpenECryEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			if (context != null && context.Instance != null) {
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (context != null && context.Instance != null && provider != null) {
				IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (editorService != null) {
					ContractBrowserForm form = new ContractBrowserForm();
					// If the instance is not that connection type, the as-cast hands null to
					// LoadFromConnection.
					form.LoadFromConnection(context.Instance as DrameTix.OEC.OpenECry);
					editorService.ShowDialog(form);
				}
				// The dialog's result is not read back. The incoming value is returned unchanged
				// whether or not a dialog was shown.
				return value;
			}
			return base.EditValue(context, provider, value);
		}
	}
}
