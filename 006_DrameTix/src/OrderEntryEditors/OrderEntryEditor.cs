/*
 * Lets a property grid edit an order entry list in OrderEntryListForm, shown as a modal dialog. On
 * OK, the same list object is emptied and refilled with the form's entries. The owning
 * SimulationExecutionService is then told to reload its order entries. The original reference is
 * returned, so the edit is made in place.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using OrderEntryDialogs;
using DrameTix.Simulation;

namespace OrderEntryEditors
{
	internal class OrderEntryEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext o)
		{
			// The editor is modal only when there is an object being edited; otherwise the base
			// style is used.
			if (o != null && o.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(o);
		}
		
		public override object EditValue(ITypeDescriptorContext o, IServiceProvider s, object t)
		{
			if (o != null && o.Instance != null && s != null)
			{
				// If the editor service is unavailable, no dialog is shown and the value is
				// returned unchanged.
				IWindowsFormsEditorService windowsFormsEditorService = s.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (windowsFormsEditorService != null)
				{
					OrderEntryList orderEntryList = (OrderEntryList)t;
					OrderEntryListForm orderEntryListForm = new OrderEntryListForm();
					orderEntryListForm.LoadEntries(orderEntryList);
					if (windowsFormsEditorService.ShowDialog(orderEntryListForm) == DialogResult.OK)
					{
						orderEntryList.Clear();
						foreach (OrderEntry current in orderEntryListForm.GetEntries())
						{
							orderEntryList.Add(current);
						}
						// The cast assumes the edited object is a SimulationExecutionService; any
						// other type throws InvalidCastException.
						SimulationExecutionService simulationExecutionService = (SimulationExecutionService)o.Instance;
						simulationExecutionService.ReloadOrderEntries();
					}
				}
				return t;
			}
			return base.EditValue(o, s, t);
		}
	}
}
