/*
 * Event-argument types that carry provider data to event handlers. Live-data types derive from
 * IntradayEventArgs, which holds the instrument and the market-data provider; each subclass adds
 * one payload, such as a bar, quote, trade, depth, corporate action or fundamental. Historical
 * types pass a request id, instrument, historical provider and data length to
 * HistoricalDataEventArgs and add their own payload or an error message. The remaining types wrap
 * a single value: a FIX snapshot, news item, security definition, provider error, bare provider or
 * bar-slice size. A few types override ToString to produce a readable text summary.
 */
using DrameTix.Data;
using DrameTix.FIX;
using System;
namespace DrameTix.Providers
{
	/// <summary>
	/// Its constructor is protected, so only subclasses are ever created.
	/// </summary>
	public class IntradayEventArgs : EventArgs
	{
		/// <summary>
		/// Protected so subclass ToString overrides can read them directly.
		/// </summary>
		protected IFIXInstrument instrument;
		protected IMarketDataProvider provider;

		protected IntradayEventArgs(IFIXInstrument instrument, IMarketDataProvider provider)
		{
			this.instrument = instrument;
			this.provider = provider;
		}

		public IFIXInstrument Instrument
		{
			get { return instrument; }
		}

		public IMarketDataProvider Provider
		{
			get { return provider; }
		}
	}

	[Serializable]
	public class BarEventArgs : IntradayEventArgs
	{
		private Bar bar;

		public BarEventArgs(Bar bar, IFIXInstrument instrument, IMarketDataProvider provider)
			: base(instrument, provider)
		{
			this.bar = bar;
		}

		public Bar Bar
		{
			get { return bar; }
		}

		/// <summary>
		/// Reads provider.Name and instrument.Symbol, so both must be non-null; the bar appears
		/// through its own ToString under the DataTime label.
		/// </summary>
		public override string ToString()
		{
			return String.Format("Provider: {0} Instrument {1} Type: BAR DataTime: {2}", provider.Name, instrument.Symbol, bar);
		}
	}

	/// <summary>
	/// Derives from plain EventArgs, so it carries a provider and a bar size but no instrument.
	/// </summary>
	public class BarSliceEventArgs : EventArgs
	{
		private IMarketDataProvider provider;
		private long barSize;

		public BarSliceEventArgs(long barSize, IMarketDataProvider provider)
		{
			this.barSize = barSize;
			this.provider = provider;
		}

		public IMarketDataProvider Provider
		{
			get { return provider; }
		}

		public long BarSize
		{
			get { return barSize; }
		}

		/// <summary>
		/// Dereferences provider for its Name, so provider must be non-null.
		/// </summary>
		public override string ToString()
		{
			return String.Format("Provider: {0} BarSize: {1}", provider.Name, barSize);
		}
	}

	/// <summary>
	/// Pairs a corporate action with the instrument and provider passed to the base class.
	/// </summary>
	public class CorporateActionEventArgs : IntradayEventArgs
	{
		private DrameTix.FIXData.CorporateAction corporateAction;

		public CorporateActionEventArgs(DrameTix.FIXData.CorporateAction corporateAction, IFIXInstrument instrument, IMarketDataProvider provider)
			: base(instrument, provider)
		{
			this.corporateAction = corporateAction;
		}

		public DrameTix.FIXData.CorporateAction CorporateAction
		{
			get { return corporateAction; }
		}
	}

	public class FundamentalEventArgs : IntradayEventArgs
	{
		private DrameTix.FIXData.Fundamental fundamental;

		public FundamentalEventArgs(DrameTix.FIXData.Fundamental fundamental, IFIXInstrument instrument, IMarketDataProvider provider)
			: base(instrument, provider)
		{
			this.fundamental = fundamental;
		}

		public DrameTix.FIXData.Fundamental Fundamental
		{
			get { return fundamental; }
		}
	}

	/// <summary>
	/// Adds a bar to the request id, instrument, provider and data length held by the base class.
	/// </summary>
	public class HistoricalBarEventArgs : HistoricalDataEventArgs
	{
		private Bar bar;

		public HistoricalBarEventArgs(Bar bar, String requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, Int32 dataLength)
			: base(requestId, instrument, provider, dataLength)
		{
			this.bar = bar;
		}

		public Bar Bar
		{
			get { return bar; }
		}
	}

	/// <summary>
	/// Carries a message instead of a data payload, with the same request fields as the other
	/// historical types.
	/// </summary>
	public class HistoricalDataErrorEventArgs : HistoricalDataEventArgs
	{
		private String message;

		public HistoricalDataErrorEventArgs(String requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, Int32 dataLength, String message)
			: base(requestId, instrument, provider, dataLength)
		{
			this.message = message;
		}

		public String Message
		{
			get { return message; }
		}
	}

	public class HistoricalMarketDepthEventArgs : HistoricalDataEventArgs
	{
		private MarketDepth marketDepth;

		public HistoricalMarketDepthEventArgs(MarketDepth marketDepth, String requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, Int32 dataLength)
			: base(requestId, instrument, provider, dataLength)
		{
			this.marketDepth = marketDepth;
		}

		public MarketDepth MarketDepth
		{
			get { return marketDepth; }
		}
	}

	public class HistoricalQuoteEventArgs : HistoricalDataEventArgs
	{
		private Quote quote;

		public HistoricalQuoteEventArgs(Quote quote, String requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, Int32 dataLength)
			: base(requestId, instrument, provider, dataLength)
		{
			this.quote = quote;
		}

		public Quote Quote
		{
			get { return quote; }
		}
	}

	public class HistoricalTradeEventArgs : HistoricalDataEventArgs
	{
		private Trade trade;

		public HistoricalTradeEventArgs(Trade trade, String requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, Int32 dataLength)
			: base(requestId, instrument, provider, dataLength)
		{
			this.trade = trade;
		}

		public Trade Trade
		{
			get { return trade; }
		}
	}

	/// <summary>
	/// Holds any IMarketData rather than a concrete bar, quote or trade type.
	/// </summary>
	[Serializable]
	public class MarketDataEventArgs : IntradayEventArgs
	{
		private IMarketData marketData;

		public MarketDataEventArgs(IMarketData data, IFIXInstrument instrument, IMarketDataProvider provider)
			: base(instrument, provider)
		{
			this.marketData = data;
		}

		public IMarketData MarketData
		{
			get { return marketData; }
		}
	}

	/// <summary>
	/// Snapshot, news and security-definition arguments carry only their FIX object, with no
	/// instrument or provider field.
	/// </summary>
	public class MarketDataSnapshotEventArgs : EventArgs
	{
		private FIX.FIXMarketDataSnapshot snapshot;

		public MarketDataSnapshotEventArgs(DrameTix.FIX.FIXMarketDataSnapshot snapshot)
		{
			this.snapshot = snapshot;
		}

		public DrameTix.FIX.FIXMarketDataSnapshot Snapshot
		{
			get { return snapshot; }
		}
	}

	public class MarketDepthEventArgs : IntradayEventArgs
	{
		private MarketDepth marketDepth;

		public MarketDepthEventArgs(MarketDepth marketDepth, IFIXInstrument instrument, IMarketDataProvider provider)
			: base(instrument, provider)
		{
			this.marketDepth = marketDepth;
		}

		public MarketDepth MarketDepth
		{
			get { return marketDepth; }
		}
	}

	public class NewsEventArgs : EventArgs
	{
		private DrameTix.FIX.FIXNews news;

		public NewsEventArgs(DrameTix.FIX.FIXNews news)
		{
			this.news = news;
		}


		public DrameTix.FIX.FIXNews News
		{
			get { return news; }
		}

	}

	public class ProviderErrorEventArgs : EventArgs
	{
		private ProviderError error;

		public ProviderErrorEventArgs(ProviderError error)
		{
			this.error = error;
		}

		/// <summary>
		/// Builds the ProviderError with Clock.Now, so the timestamp is the moment these arguments
		/// are created.
		/// </summary>
		public ProviderErrorEventArgs(IProvider provider, int id, int code, string message)
			: this(new ProviderError(Clock.Now, provider, id, code, message))
		{
		}

		public ProviderError Error
		{
			get { return error; }
		}

		/// <summary>
		/// Four labelled lines whose labels are padded to equal width so the values line up; error
		/// and its Provider must be non-null.
		/// </summary>
		public override string ToString()
		{
			return "Provider:   " + this.error.Provider.Name + Environment.NewLine +
				   "Error ID:   " + this.error.Id.ToString() + Environment.NewLine +
				   "Error code: " + this.error.Code.ToString() + Environment.NewLine +
				   "Error msg:  " + this.error.Message;
		}
	}

	/// <summary>
	/// Carries only the provider, with no data payload.
	/// </summary>
	public class ProviderEventArgs : EventArgs
	{
		private IProvider provider;

		public ProviderEventArgs(IProvider provider)
		{
			this.provider = provider;
		}

		public IProvider Provider
		{
			get { return provider; }
		}
	}

	[Serializable]
	public class QuoteEventArgs : IntradayEventArgs
	{
		private Quote quote;

		public QuoteEventArgs(Quote quote, IFIXInstrument instrument, IMarketDataProvider provider) : base(instrument, provider)
		{
			this.quote = quote;
		}

		public Quote Quote
		{
			get { return quote; }
		}
	}

	public class SecurityDefinitionEventArgs : EventArgs
	{
		private FIX.FIXSecurityDefinition definition;


		public SecurityDefinitionEventArgs(DrameTix.FIX.FIXSecurityDefinition definition)
		{
			this.definition = definition;
		}

		public DrameTix.FIX.FIXSecurityDefinition SecurityDefinition
		{
			get { return definition; }
		}
	}

	[Serializable]
	public class TradeEventArgs : IntradayEventArgs
	{
		private Trade trade;

		public TradeEventArgs(Trade trade, IFIXInstrument instrument, IMarketDataProvider provider) : base(instrument, provider)
		{
			this.trade = trade;
		}

		public Trade Trade
		{
			get { return trade; }
		}
	}
}
