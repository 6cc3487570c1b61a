/*
 * Lets a property grid open a modal dialog listing the accounts and routes of an MBTrading
 * instance. The dialog only views data, because EditValue hands back the incoming value unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using MbtTradingForms;
using DrameTix.MBT;

namespace MbtEditorDesign
{
	internal class TradingFormEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			// With no instance there is nothing to show, so the base style, which gives no editor
			// button, is used.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider service, object value)
		{
			if (context != null && context.Instance != null && service != null)
			{
				IWindowsFormsEditorService windowsFormsEditorService = service.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (windowsFormsEditorService != null)
				{
					AccountsRoutesForm accountsRoutesForm = new AccountsRoutesForm();
					accountsRoutesForm.ShowTradingData(context.Instance as MBTrading);
					windowsFormsEditorService.ShowDialog(accountsRoutesForm);
				}
				// This is returned whether or not the editor service was found, so the property
				// never changes.
				return value;
			}
			return base.EditValue(context, service, value);
		}
	}
}
