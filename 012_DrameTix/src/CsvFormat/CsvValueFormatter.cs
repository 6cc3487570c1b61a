/*
 * Static helpers for CSV export: they guess a series' kind from its name, write timestamps and
 * prices as invariant-culture text, and build positional format strings for one row.
 */
using System;
using DrameTix.Data;

namespace CsvFormat
{
	internal class CsvValueFormatter
	{
		public static DataSeriesKind ToDataSeriesKind (IDataSeries series)
		{
			try
			{
				// The second dot-separated part of the name picks the kind, so "X.Bar.60" gives
				// "Bar"; a name with no dot throws here, the exception is swallowed, and the
				// result is None.
				string kind = series.Name.Split ('.')[1];
				if (kind.StartsWith ("Trade"))
					return DataSeriesKind.Trade;
				if (kind.StartsWith ("Quote"))
					return DataSeriesKind.Quote;
				if (kind.StartsWith ("Bar"))
					return DataSeriesKind.Bar;
				if (kind.StartsWith ("Daily"))
					return DataSeriesKind.Daily;
			}
			catch
			{
			}
			return DataSeriesKind.None;
		}
		
		public static string FormatDateTime (DateTime value, bool hms, bool ms)
		{
			string format = "yyyy/MM/dd";
			if (hms)
			{
				format += " HH:mm:ss";
				if (ms)
				{
					format += ".fff";
				}
			}
			return value.ToString (format, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string FormatDouble (double value)
		{
			return value.ToString ("F2", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// For a count of 3 this returns "{0},{1},{2}", which the caller passes with the row's
		/// values to WriteLine.
		/// </summary>
		public static string BuildFormatString (int count)
		{
			string[] array = new string[count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "{" + i + "}";
			}
			return string.Join (",", array);
		}
	}
}
