using DrameTix.Instruments;

namespace DrameTix.QR
{
	/// <summary>
	/// One router subscription: the instrument, how many requests share it, and the latest bid
	/// and ask with their sizes (null until the first tick of that side). Each value has a getter
	/// and a setter under the names QuantRouter calls them by.
	/// </summary>
	internal class InstrumentSubscription
	{
		private Instrument instrument;

		private int count;

		private double? bid;

		private int? bidSize;

		private double? ask;

		private int? askSize;

		public InstrumentSubscription(Instrument instrument)
		{
			this.instrument = instrument;
		}

		/// <summary>
		/// The instrument.
		/// </summary>
		public Instrument GetInstrument()
		{
			return this.instrument;
		}

		/// <summary>
		/// How many requests share the subscription.
		/// </summary>
		public int GetRequestCount()
		{
			return this.count;
		}

		public void SetRequestCount(int value)
		{
			this.count = value;
		}

		/// <summary>
		/// The latest bid.
		/// </summary>
		public double? GetBid()
		{
			return this.bid;
		}

		public void SetBid(double? value)
		{
			this.bid = value;
		}

		/// <summary>
		/// The latest bid's size.
		/// </summary>
		public int? GetBidSize()
		{
			return this.bidSize;
		}

		public void SetBidSize(int? value)
		{
			this.bidSize = value;
		}

		/// <summary>
		/// The latest ask.
		/// </summary>
		public double? GetAsk()
		{
			return this.ask;
		}

		public void SetAsk(double? value)
		{
			this.ask = value;
		}

		/// <summary>
		/// The latest ask's size.
		/// </summary>
		public int? GetAskSize()
		{
			return this.askSize;
		}

		public void SetAskSize(int? value)
		{
			this.askSize = value;
		}
	}
}
