/*
 * An ordered list of string fields. It writes typed values using the inherited FormatProvider and
 * reads them back by index, returning defaults for missing or empty entries.
 */
namespace Fields
{
    using System;
    using ResourceStrings;

    internal class FieldList : Formatting.FormattedStringList
    {
        public FieldList() : base()
        {

        }
        public FieldList(string[] values)
        {
            this.AddRange(values);
        }

        public void AddInt(int value)
        {
            base.Add(value.ToString());
        }

        public void AddDouble(double value)
        {
            base.Add(value.ToString(FormatProvider));
        }

        public void AddDate(DateTime value, string format)
        {
            base.Add(value.ToString(format, FormatProvider));
        }

        public string GetString(int index)
        {
            // An out-of-range index yields an empty string rather than throwing, and GetInt,
            // GetDouble and GetDate rely on this for their defaults.
            if ((index < 0) || (index >= base.Count))
            {
                return string.Empty;
            }
            return base[index];
        }

        public int GetInt(int index)
        {
            string str = this.GetString(index);
            // A missing or empty field reads as 0.
            if (!string.IsNullOrEmpty(str))
            {
                return int.Parse(str);
            }
            return 0;
        }

        public double GetDouble(int index)
        {
            string str = this.GetString(index);
            if (!string.IsNullOrEmpty(str))
            {
                return double.Parse(str, FormatProvider);
            }
            return 0.0;
        }

        public DateTime GetDate(int index, DateFields.DateField source)
        {
            switch (source)
            {
                case DateFields.DateField.Time:
                    {
                        // Time fields count seconds from the fixed base date on the next line, so
                        // 86400 lands one day after it, and a missing field gives the base date
                        // itself.
                        int num = this.GetInt(index);
                        return new DateTime(1999, 1, 1).AddSeconds((double)num);
                    }
                case DateFields.DateField.DateTime:
                    {
                        string str = this.GetString(index);
                        // An empty DateTime field becomes DateTime.MinValue instead of a parse
                        // error.
                        if (!string.IsNullOrEmpty(str))
                        {
                            return System.Convert.ToDateTime(str, FormatProvider);
                        }
                        return DateTime.MinValue;
                    }
            }
            // Any other DateField value reaches this line and throws an ArgumentException that
            // names the value.
            throw new ArgumentException(string.Format(StringTable.GetResource(5992), source));
        }
    }
}
