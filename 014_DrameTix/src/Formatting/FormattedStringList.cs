/*
 * A string list that carries a copy of the current culture changed to use ":" in times, "." in
 * dates and "," as the decimal separator, for subclasses that format values into it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Formatting
{
    internal class FormattedStringList:List<string> {    
        protected IFormatProvider FormatProvider;
    
        public FormattedStringList() {
            // The culture is cloned so that the separator changes do not touch the thread's own
            // culture.
            CultureInfo culture = (CultureInfo) CultureInfo.CurrentCulture.Clone();
            culture.DateTimeFormat.TimeSeparator = ":";
            culture.DateTimeFormat.DateSeparator = ".";
            culture.NumberFormat.NumberDecimalSeparator = ",";
            culture.NumberFormat.PercentDecimalSeparator = ",";
            culture.NumberFormat.CurrencyDecimalSeparator = ",";
            this.FormatProvider = culture;
        }
    }
}
