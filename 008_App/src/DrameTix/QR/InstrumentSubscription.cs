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
		public Instrument f4vP46mcU()
		{
			return this.instrument;
		}

		/// <summary>
		/// How many requests share the subscription.
		/// </summary>
		public int y3Fxnfl5a()
		{
			return this.count;
		}

		public void PMISRormg(int value)
		{
			this.count = value;
		}

		/// <summary>
		/// The latest bid.
		/// </summary>
		public double? ovXJpYb6L()
		{
			return this.bid;
		}

		public void MfIYcUN7o(double? value)
		{
			this.bid = value;
		}

		/// <summary>
		/// The latest bid's size.
		/// </summary>
		public int? qHTKwts2Ar()
		{
			return this.bidSize;
		}

		public void h4yKZaUrwm(int? value)
		{
			this.bidSize = value;
		}

		/// <summary>
		/// The latest ask.
		/// </summary>
		public double? WRSKNxa2Ue()
		{
			return this.ask;
		}

		public void aMEKKd24mH(double? value)
		{
			this.ask = value;
		}

		/// <summary>
		/// The latest ask's size.
		/// </summary>
		public int? Xx5Ks9PZxv()
		{
			return this.askSize;
		}

		public void sOUKLLAgWS(int? value)
		{
			this.askSize = value;
		}
	}
}
