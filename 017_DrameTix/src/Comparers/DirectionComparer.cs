/*
 * Orders doubles by a direction fixed at construction, so one sorted collection can run ascending
 * or descending. Compare uses double.CompareTo, with the operands swapped for descending order.
 */
using System;
using System.Collections.Generic;

namespace Comparers
{
    internal class DirectionComparer : IComparer<double>
    {
        private Ordering.SortDirection direction;

        public DirectionComparer(Ordering.SortDirection direction)
        {
            this.direction = direction;
        }

        /// <summary>
        /// With Descending, Compare(1.0, 2.0) returns y.CompareTo(x), which is positive, so 2.0
        /// sorts before 1.0.
        /// </summary>
        public int Compare(double x, double y)
        {
            switch (this.direction)
            {
                case Ordering.SortDirection.Ascending:
                    {
                        return x.CompareTo(y);
                    }
                case Ordering.SortDirection.Descending:
                    {
                        return y.CompareTo(x);
                    }
            }
            // Any other direction value throws NotSupportedException, with the value formatted
            // into a message from the string table.
            throw new NotSupportedException(string.Format(Lookup.StringTable.Get(6910), this.direction));
        }
    }
}
