/*
 * Turns one reflected property of a data object into the text shown in a list column, optionally
 * applying a numeric format string.
 */
namespace SeriesFormatting
{
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class ColumnFormatter
    {
        private string format;
        private PropertyInfo info;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ColumnFormatter(string format, PropertyInfo info)
        {
            this.format = format;
            this.info = info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FormatValue(object dataObject)
        {
            object obj2 = this.info.GetValue(dataObject, null);
            string str = "";
            // A null value yields an empty string. The format applies only to double or float
            // values, so 1.5 with "F2" gives "1.50", while an int ignores it.
            if (obj2 != null)
            {
                str = obj2.ToString();
                if (this.format != null)
                {
                    if (obj2 is double)
                    {
                        str = ((double)obj2).ToString(this.format);
                    }
                    if (obj2 is float)
                    {
                        str = ((float)obj2).ToString(this.format);
                    }
                }
            }
            return str;
        }

    }

}
