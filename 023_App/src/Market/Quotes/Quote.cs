/*
 * Carries one quote: a symbol, a volume and a closing price, each stored and returned without
 * checks, starting as an empty string, zero and 0.0.
 */
using System.Runtime.CompilerServices;

namespace Market.Quotes {
	class Quote {
		[MethodImpl (MethodImplOptions.NoInlining)]
		public Quote () {
			this.SetSymbol(string.Empty);
			this.SetVolume(0);
			this.ClosingPrice = 0.0;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetSymbol () {
			return this.symbol;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetSymbol (string o) {
			this.symbol = o;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public int GetVolume () {
			return this.volume;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetVolume (int o) {
			this.volume = o;
		}

		/// <summary>
		/// Unlike symbol and volume, which use method pairs, the closing price is a property; both
		/// accessors pass the value straight through.
		/// </summary>
		public double ClosingPrice {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				return this.closingPrice;
			}
			[MethodImpl (MethodImplOptions.NoInlining)]
			set {
				this.closingPrice = value;
			}
		}

		private string symbol;
		private int volume;
		private double closingPrice;
	}
}
