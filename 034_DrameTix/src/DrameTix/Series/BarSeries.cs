using System;
using System.Collections;
using System.Collections.Generic;
using DrameTix.Data;

namespace DrameTix.Series
{
    /// <summary>
    /// Bars in memory, keyed and ordered by their time; a second bar of the same time is refused.
    /// </summary>
    public class BarSeries : IEnumerable
    {
        private readonly SortedList<DateTime, Bar> bars = new SortedList<DateTime, Bar>();

        public void Add(DateTime dateTime, Bar bar)
        {
            bars.Add(dateTime, bar);
        }

        public IEnumerator GetEnumerator()
        {
            return bars.Values.GetEnumerator();
        }
    }
}
