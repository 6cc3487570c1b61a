/*
 * Shows an int array of bar sizes, counted in seconds, as a single list-separated string of
 * titles.
 */
using DrameTix.FIX;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
namespace DrameTix.Providers.Design
{
	public class BarSizesTypeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if ((destinationType == typeof(string)) && (value is int[]))
			{
				List<string> items = new List<string>();
				int[] barSizes = (int[])value;
				if (barSizes.Length == 0)
				{
					items.Add("Quotes & Trades");
				}
				else
				{
					foreach (int barSize in barSizes)
						items.Add(GetBarSizeTitle(barSize));
				}
				// Joins with the culture's list separator; with en-US, whose separator is a comma,
				// {60, 3600} gives "1min Bars,1h Bars".
				return String.Join(culture.TextInfo.ListSeparator, items.ToArray());
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Picks the largest unit that divides evenly: 7200 gives "2h Bars", 120 gives "2min Bars",
		/// and 90 gives "90s Bars" because 90 is not a multiple of 60; 0 divides by 3600 and gives
		/// "0h Bars".
		/// </summary>
		private string GetBarSizeTitle(int barSize)
		{
			if (barSize % 3600 == 0)
				return String.Format("{0}h Bars", barSize / 3600);
			if (barSize % 60 == 0)
				return String.Format("{0}min Bars", barSize / 60);
			return String.Format("{0}s Bars", barSize);
		}
	}
}
