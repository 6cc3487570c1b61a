using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using DrameTix.Providers;

namespace App.ProviderConverters
{
	internal class ProviderNameConverter : TypeConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string);
		}

		/// <summary>
		/// Shows a provider id as that provider's name, or as the id's text when no provider is
		/// registered under the id. The value must be a boxed byte.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			IProvider provider = ProviderManager.Providers[(byte)value];
			if ((object)provider != null)
			{
				return provider.Name;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
