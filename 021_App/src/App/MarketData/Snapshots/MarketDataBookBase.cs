/*
 * Base for the per-instrument converters. It collects the entries of one refresh, in arrival
 * order, through AddEntry and empties them with Clear.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DrameTix.Data;
using App.MarketData;

namespace App.MarketData.Snapshots
{
	class MarketDataBookBase
	{
		protected List<MarketDataEntry> entries;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected MarketDataBookBase()
		{
			entries = new List<MarketDataEntry>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddEntry(string entryId, char updateAction, char entryType, double price, int size)
		{
			entries.Add(new MarketDataEntry(entryId, updateAction, entryType, price, size));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			entries.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IDataObject[] GetDataObjects()
		{
			// The base returns an empty array, so nothing is emitted unless a subclass overrides
			// this.
			return new IDataObject[0];
		}
	}
}
