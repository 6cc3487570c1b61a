/*
 * Holds a dictionary of Quote objects keyed by string, alongside an item count and a total value,
 * each kept in its own field behind getter and setter methods. The constructor zeroes both numbers
 * and creates an empty dictionary, and nothing in this class updates the count or value when the
 * holdings change.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Market {
	class Portfolio {
		[MethodImpl (MethodImplOptions.NoInlining)]
		public Portfolio () {
			this.SetItemCount(0);
			this.SetTotalValue(0.0);
			// The holdings setter is private, so this is the only place the dictionary is
			// assigned; callers add or remove quotes through the reference that GetHoldings
			// returns.
			this.SetHoldings(new Dictionary<string, Market.Quotes.Quote>());
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public int GetItemCount () {
			return this.itemCount;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetItemCount (int o) {
			this.itemCount = o;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public double GetTotalValue () {
			return this.totalValue;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetTotalValue (double o) {
			this.totalValue = o;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public IDictionary<string, Market.Quotes.Quote> GetHoldings () {
			return this.holdings;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		private void SetHoldings (IDictionary<string, Market.Quotes.Quote> value) {
			this.holdings = value;
		}

		private int itemCount;
		private double totalValue;
		private IDictionary<string, Market.Quotes.Quote> holdings;
	}
}
