using DrameTix.FIX;

namespace DrameTix.Providers.Records {
	/// <summary>
	/// An instrument's market data subscription: whether trades and quotes are asked for.
	/// </summary>
	public class MarketDataRecord : InstrumentRecord {
		public MarketDataRecord(IFIXInstrument instrument) : base(instrument) {
		}

		public bool Trades { get; set; }

		public bool Quotes { get; set; }

		public bool Level2 { get; set; }
	}
}
