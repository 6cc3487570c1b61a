/*
 * Orders Price2 values by a chosen direction: Ascending uses the natural comparison, and
 * Descending swaps the operands, so the larger price comes first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pricing;

namespace Sorting
{
	internal class DirectionComparer : IComparer<Price2>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DirectionComparer(SortDirections.SortDirection direction)
		{
			this.direction = direction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Compare(Price2 x, Price2 y)
		{
			switch (this.direction)
			{
			case SortDirections.SortDirection.Ascending:
				return x.CompareTo(y);
			case SortDirections.SortDirection.Descending:
				return y.CompareTo(x);
			default:
				// Any other direction value makes every pair compare equal.
				return 0;
			}
		}

		private SortDirections.SortDirection direction;
	}
}
