/*
 * Orders doubles ascending, or descending by swapping the operands, for use as a sorted list
 * comparer.
 */
using System;
using System.Collections.Generic;
using SortDirections;

namespace SortOrdering
{
	internal class SortDirectionComparer : IComparer<double>
	{
		private SortDirection direction;

		public SortDirectionComparer(SortDirection direction)
		{
			this.direction = direction;
		}

		public int Compare(double x, double y)
		{
			switch (this.direction)
			{
			case SortDirection.Ascending:
				return x.CompareTo(y);
			case SortDirection.Descending:
				return y.CompareTo(x);
			default:
				// Any other direction value treats all keys as equal.
				return 0;
			}
		}
	}
}
