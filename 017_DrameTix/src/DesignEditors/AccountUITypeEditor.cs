/*
 * For a property on a Plaza2 instance, opens the viewer's MainForm as a modal dialog attached to
 * that instance. The value is returned as passed in, whatever the dialog does. Other instances get
 * the default UITypeEditor behaviour.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Plaza2Viewer;
using DrameTix.RTS;

namespace DesignEditors
{
	internal class AccountUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance is Plaza2)
			{
				// Modal makes the property grid show an ellipsis button that calls EditValue.
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && provider != null && context.Instance is Plaza2)
			{
				IWindowsFormsEditorService windowsFormsEditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				// Without an editor service no dialog opens, but the value still comes back
				// unchanged.
				if (windowsFormsEditorService != null)
				{
					MainForm mainForm = new MainForm();
					mainForm.AttachPlaza((Plaza2)context.Instance);
					windowsFormsEditorService.ShowDialog(mainForm);
				}
				return value;
			}
			return base.EditValue(context, provider, value);
		}
	}
}
