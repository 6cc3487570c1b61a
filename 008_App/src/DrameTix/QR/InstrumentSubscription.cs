using DrameTix.Instruments;

namespace DrameTix.QR
{
	/// <summary>
	/// One router subscription: the instrument, how many requests share it, and the latest bid
	/// and ask with their sizes (null until the first tick of that side).
	/// </summary>
	internal class InstrumentSubscription
	{
		public InstrumentSubscription(Instrument instrument)
		{
			this.Instrument = instrument;
		}

		public Instrument Instrument { get; private set; }

		public int Count { get; set; }

		public double? Bid { get; set; }

		public int? BidSize { get; set; }

		public double? Ask { get; set; }

		public int? AskSize { get; set; }
	}
}
