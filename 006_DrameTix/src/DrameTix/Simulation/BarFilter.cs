/*
 * Decides which bar type and size pairs pass a simulation filter, and saves that setting to a
 * string and reads it back. Contains looks at the item list only while the filter is enabled.
 * ToString writes the enabled flag and then one comma-separated entry per item, joined by dashes.
 * Load parses that same layout and falls back to a reset filter on any parse error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using FilterConverters;
using DrameTix.Data;
using DrameTix.Simulation.Design;

namespace DrameTix.Simulation
{
    [TypeConverter(typeof(BarFilterItemConverter))]
    public class BarFilter
    {
        private bool enabled;
        private List<BarFilterItem> items;

        public BarFilter()
        {
            this.items = new List<BarFilterItem>();
            this.enabled = false;
        }

        [DefaultValue(false)]
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        [Editor(typeof(BarFilterItemListEditor), typeof(UITypeEditor))]
        public List<BarFilterItem> Items
        {
            get { return this.items; }
        }

        public bool Contains(BarType barType, long barSize)
        {
            // A disabled filter lets every bar through, whatever its items say.
            if (!this.enabled)
                return true;

            // The first item matching both type and size decides, so a later duplicate pair is
            // ignored; a pair with no matching item is rejected.
            foreach (BarFilterItem item in this.items)
                if (item.BarType == barType && item.BarSize == barSize)
                    return item.Enabled;

            return false;
        }

        public void Reset()
        {
            this.enabled = false;
            this.items.Clear();
        }

        public override string ToString()
        {
            List<string> list = new List<string>();
            list.Add(this.enabled.ToString());

            foreach (BarFilterItem item in this.items)
                list.Add(String.Format("{0},{1},{2}", item.Enabled, item.BarType, item.BarSize));

            // An enabled filter holding one disabled item of size 60 becomes "True-False,X,60",
            // where X is the BarType name.
            return String.Join("-", list.ToArray());
        }

        internal void Load(string s)
        {
            try
            {
                // Resetting first makes parsed items replace the existing list instead of adding
                // to it.
                this.Reset();

                string[] elems = s.Split('-');
                this.enabled = Boolean.Parse(elems[0]);

                for (int i = 1; i < elems.Length; ++i)
                {
                    string[] s1 = elems[i].Split(',');
                    // The field order matches ToString: enabled flag, type name, size.
                    BarFilterItem item = new BarFilterItem((BarType)Enum.Parse(typeof(BarType), s1[1]), Int64.Parse(s1[2]), Boolean.Parse(s1[0]));
                    this.items.Add(item);
                }
            }
            catch (Exception e)
            {
                if (Trace.IsLevelEnabled(TraceLevel.Error))
                    Trace.WriteLine(e.ToString());

                // Any failure, including a null string, a missing field or an unknown type name,
                // leaves a disabled, empty filter rather than a partly loaded one.
                this.Reset();
            }
        }
    }
}
