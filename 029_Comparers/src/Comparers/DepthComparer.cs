/*
 * Compares two doubles in the order picked at construction, so one comparer type can sort depth
 * prices either way.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Comparers
{
    class DepthComparer : IComparer<double>
    {
        private SortDirections.SortDirection direction;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DepthComparer(SortDirections.SortDirection direction)
        {
            this.direction = direction;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(double x, double y)
        {
            // Any direction other than the two handled cases throws NotSupportedException, with a
            // message formatted from that direction.
            switch (direction)
            {
                case SortDirections.SortDirection.Ascending:
                    return x.CompareTo(y);
                case SortDirections.SortDirection.Descending:
                    // Swapping the operands reverses the order, so 101 sorts before 100.
                    return y.CompareTo(x);
                default:
                    throw new System.NotSupportedException(string.Format(StringLookup.ResourceStrings.GetString(100), direction));
            }
        }
    }
}
