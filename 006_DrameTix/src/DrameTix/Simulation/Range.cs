/*
 * Holds a mutable minimum and maximum, shown as an expandable object in a property grid. ToString
 * writes "Min,Max", and SetFromString parses that text back into T.
 */
using System;
using System.ComponentModel;

namespace DrameTix.Simulation
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Range<T>
    {
        private T min;
        private T max;

        internal Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public T Min
        {
            get { return min; }
            set { min = value; }
        }

        public T Max
        {
            get { return max; }
            set { max = value; }
        }

        public override string ToString()
        {
            return string.Format("{0},{1}", Min, Max);
        }

        /// <summary>
        /// Any exception, such as null input, a missing comma or unconvertible text, is swallowed;
        /// if only the second part fails, Min keeps its new value.
        /// </summary>
        internal void SetFromString(string str)
        {
            try
            {
                string[] pair = str.Split(new char[] { ',' });
                Min = (T)Convert.ChangeType(pair[0], typeof(T));
                Max = (T)Convert.ChangeType(pair[1], typeof(T));
            }
            catch
            {
            }
        }
    }
}
