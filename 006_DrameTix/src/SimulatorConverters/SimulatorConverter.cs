/*
 * Lets a property grid show a value as an expandable node whose collapsed text is that value's
 * ToString result.
 */
namespace SimulatorConverters {

	
	class SimulatorConverter : System.ComponentModel.ExpandableObjectConverter 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SimulatorConverter() 
		{
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) 
		{
			// Only string is offered as a target type; every other type is reported as
			// unsupported.
			return destinationType == typeof(string);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) 
		{
			// Ignores culture and destinationType and returns the value's ToString result; a null
			// value throws NullReferenceException.
			return value.ToString();
		}
	}

}
