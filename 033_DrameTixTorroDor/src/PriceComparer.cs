/*
 * Orders prices ascending or descending by swapping the CompareTo operands, so one comparer type
 * can rank asks lowest first and bids highest first.
 */
using System;
using System.Collections.Generic;

namespace DrameTix.TorroDor
{
	internal class PriceComparer : IComparer<double>
	{
		PriceSortDirection direction;

		public PriceComparer(PriceSortDirection direction)
		{
			this.direction = direction;
		}

		#region IComparer<double> Members

		public int Compare(double x, double y)
		{
			switch (direction)
			{
			case PriceSortDirection.Ascending:
				return x.CompareTo(y);
			case PriceSortDirection.Descending:
				// For example, Compare(100, 101) returns 1 here, which puts 101 first.
				return y.CompareTo(x);
			default:
				throw new ArgumentException(string.Format("Unknown sort direction - {0}", direction));
			}
		}

		#endregion
	}
}
