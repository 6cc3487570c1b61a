/*
 * Holds two price-keyed lists for one session key: bids and asks, each mapping a double price to
 * an int value. The private setters are called only from the constructor, so each list is created
 * once. Callers read and change the lists through the getters. Bids are ordered by a comparer
 * built with Descending and asks by one built with Ascending.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using KeyModels;
using Ordering;
using Comparers;
using System.Collections;

namespace OrderBooks
{
	internal class OrderBook
	{
		private KeyBase session;

		private SortedList<double, int> bids;

		private SortedList<double, int> asks;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyBase GetSession()
		{
			return this.session;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSession(KeyBase value)
		{
			this.session = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortedList<double, int> GetBids()
		{
			return this.bids;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetBids(SortedList<double, int> value)
		{
			this.bids = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortedList<double, int> GetAsks()
		{
			return this.asks;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetAsks(SortedList<double, int> value)
		{
			this.asks = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderBook(KeyBase session)
		{
			this.SetSession(session);
			// SortedList keeps only one entry per key, so each price can appear once per side.
			// Adding a price that the comparer treats as equal to an existing one throws an
			// ArgumentException.
			this.SetBids(new SortedList<double, int>(new DirectionComparer(SortDirection.Descending)));
			this.SetAsks(new SortedList<double, int>(new DirectionComparer(SortDirection.Ascending)));
		}
	}
}
