/*
 * Gives a property grid a modal editor for a Simulator value. When the grid supplies an instance
 * and a service provider, EditValue fetches the Windows Forms editor service and shows a
 * SimulatorForm bound to the value as a dialog. The form edits the Simulator in place, so the same
 * object is handed back rather than a new one.
 */
namespace SimulatorDesign {

	
	class SimulatorEditor : System.Drawing.Design.UITypeEditor 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SimulatorEditor() 
		{
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			// Modal makes the grid show an ellipsis button; when there is no instance, the base
			// class decides.
			if (context != null && context.Instance != null) 
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context) 
		{
			// No small preview of the value is painted beside its name in the grid.
			return false;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value) 
		{
			if (context != null && context.Instance != null && provider != null) 
			{
				this.editorService = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;
				if (this.editorService != null) 
				{
					DrameTix.Simulation.Simulator simulator = value as DrameTix.Simulation.Simulator;
					SimulatorUI.SimulatorForm form = new SimulatorUI.SimulatorForm(simulator);
					// ShowDialog blocks until the form closes, for example through its button
					// whose DialogResult is Cancel.
					this.editorService.ShowDialog(form);
				}
				// The value is returned even when the editor service is missing and no dialog was
				// shown.
				return value;
			}
			return base.EditValue(context, provider, value);
		}

		System.Windows.Forms.Design.IWindowsFormsEditorService editorService;
	}

}
