/*
 * Holds one market data entry from an incremental refresh: its entry id, update action, entry
 * type, price and size. All values are fixed by the constructor because every setter is private.
 * Market data books collect these entries and read them back through the getters.
 */
using System.Runtime.CompilerServices;

namespace App.MarketData
{
	class MarketDataEntry
	{
		private string entryId;
		private char updateAction;
		private char entryType;
		/// <summary>
		/// Price is -1.0 and size is -1 when the refresh entry had no value; the refresh handler
		/// supplies these defaults.
		/// </summary>
		private double price;
		private int size;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MarketDataEntry(string entryId, char updateAction, char entryType, double price, int size)
		{
			SetEntryId(entryId);
			SetUpdateAction(updateAction);
			SetEntryType(entryType);
			SetPrice(price);
			SetSize(size);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetEntryId()
		{
			return entryId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetEntryId(string value)
		{
			entryId = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public char GetUpdateAction()
		{
			return updateAction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetUpdateAction(char value)
		{
			updateAction = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public char GetEntryType()
		{
			return entryType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetEntryType(char value)
		{
			entryType = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public double GetPrice()
		{
			return price;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetPrice(double value)
		{
			price = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public int GetSize()
		{
			return size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetSize(int value)
		{
			size = value;
		}
	}
}
