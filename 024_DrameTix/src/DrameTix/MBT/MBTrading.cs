/*
 * Adapts the MbtComMgr quote feed and the MbtOrderClient order API to the provider interfaces.
 * Market data requests become per-symbol advise and unadvise calls, and the COM quote callbacks
 * become Trade, Quote and MarketDepth events. Trades and quotes pass the optional
 * MarketDataFilter, then go to subscribers and to the bar factory, whose bar events come back
 * through OnNewBar and its siblings. Orders are submitted with numeric codes, and the reply token
 * keys their tracker in sendOrderMap until an MBTORDER_TOKEN history event moves it into cancelMap
 * under the broker order number, which later history events, cancels and replaces use. IsConnected
 * needs both quote servers reported open by OnQuoteConnectionStateChange, and the market data,
 * order, cancel and replace send methods check it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics;

using MBTCOMLib;
using MBTQUOTELib;
using MBTORDERSLib;

using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

using App.Orders;
using MbtAccountEditors;
using MbtEditorDesign;
using OrderTracking;

namespace DrameTix.MBT
{
	public partial class MBTrading : IExecutionProvider, IMarketDataProvider, IProvider, IMbtQuotesNotify 
	{
		#region Private Fields

		/// <summary>
		/// Gives access to the quote feed, the order client and its account list; its Quotes member
		/// receives the advise, unadvise and disconnect calls.
		/// </summary>
		MbtComMgr comMgr = null;
		/// <summary>
		/// Used for Submit, Cancel, Replace, account lookup and Disconnect; GetOrderClient returns
		/// this same reference.
		/// </summary>
		MbtOrderClient orderClient = null;

		string login = "";
		string password = "";
		/// <summary>
		/// Exposed through Host, whose DefaultValue(9) matches this initial value, so designers
		/// treat 9 as unchanged.
		/// </summary>
		int host = 9;

		IBarFactory barFactory;
		bool enableSplash = false;
		bool silentMode = true;
		/// <summary>
		/// Set and cleared by OnQuoteConnectionStateChange, one per quote server; IsConnected needs
		/// both to be true.
		/// </summary>
		bool marketOpened = false;
		bool marketConnected = false;

		/// <summary>
		/// Subscription maps keyed by the broker symbol from instrument.GetSymbol(Name). The quote
		/// callbacks look up the record's symbol here and drop records for symbols missing from the
		/// matching map, so keys must match the feed's symbol text exactly.
		/// </summary>
		Dictionary<string, IFIXInstrument> quoteSubscriptions = new Dictionary<string, IFIXInstrument>();
		Dictionary<string, IFIXInstrument> tsSubscriptions = new Dictionary<string, IFIXInstrument>();
		Dictionary<string, IFIXInstrument> level2Subscriptions = new Dictionary<string, IFIXInstrument>();

		string accountId = "";
		/// <summary>
		/// Trackers for submitted orders, keyed by the token returned in Submit's reply, held until
		/// the MBTORDER_TOKEN event moves them into cancelMap.
		/// </summary>
		OrderTrackerRegistry sendOrderMap = new OrderTrackerRegistry();
		/// <summary>
		/// Trackers keyed by broker order number; history events, cancels and replaces all find
		/// orders through this map.
		/// </summary>
		OrderTrackerRegistry cancelMap = new OrderTrackerRegistry();

		/// <summary>
		/// Replace requests accepted by the order client, keyed by order number, waiting for
		/// MBTORDER_REPLACE_TOKEN or MBTORDER_REPLACE_REJECTED, and each of those reads the entry
		/// and removes it.
		/// </summary>
		Dictionary<string, FIXOrderCancelReplaceRequest> pendingReplacements = new Dictionary<string, FIXOrderCancelReplaceRequest>();

		#endregion

		#region Provider Fields

		public event MarketDataRequestRejectEventHandler MarketDataRequestReject;

		public event MarketDataEventHandler NewMarketData;

        public event BarEventHandler NewBar;

        public event QuoteEventHandler NewQuote;

		public event TradeEventHandler NewTrade;
		
		public event MarketDepthEventHandler NewMarketDepth;

        public event BarEventHandler NewMarketBar;
		
        public event BarEventHandler NewBarOpen;
		
        public event BarSliceEventHandler NewBarSlice;

		public event MarketDataSnapshotEventHandler MarketDataSnapshot;

		public event FundamentalEventHandler NewFundamental;

		public event CorporateActionEventHandler NewCorporateAction;

		#endregion

        [Category("Settings")]
        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        /// <summary>
        /// PasswordPropertyText makes property grids mask the value when it is shown.
        /// </summary>
        [Category("Settings")]
        [PasswordPropertyText(true)]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        [Category("Settings")]
        [DefaultValue(9)]
        public int Host
        {
            get { return host; }
            set { host = value; }
        }

        [Category("Settings")]
        [DefaultValue(false)]
        public bool EnableSplash
        {
            get { return enableSplash; }
            set { enableSplash = value; }
        }

        [Category("Orders")]
        [DefaultValue(true)]
        public bool SilentMode
        {
            get { return silentMode; }
            set { silentMode = value; }
        }

		/// <summary>
		/// An auto-property starts at the enum's first member, LocalTime, which matches the
		/// DefaultValue attribute; ToDateTimeMode reads it for every trade, quote and depth
		/// timestamp.
		/// </summary>
		[DefaultValue(DateTimeMode.LocalTime)]
		[Category("Settings - DateTime")]
		[Description("Warning! Use ExchangeTime and ExchangeUTCTime values for specific purposes only!")]		
		public DateTimeMode DateTimeMode { get; set; }

		/// <summary>
		/// Backs accountId; SendNewOrderSingle uses it only when the order lacks FIX tag 1
		/// (Account), passing it to FindBySemiDelimited.
		/// </summary>
		[Editor(typeof(AccountSelectorEditor), typeof(UITypeEditor))]
		[Category("Orders")]
        [Description("Used if an Account field of the order is not set.")]
		public string DefaultAccount
		{
			get { return accountId; }
			set { accountId = value; }
		}

		[Category("Session Data")]
		[Editor(typeof(TradingFormEditor), typeof(UITypeEditor))]
        [Description("Click ellipse(...) to view session data.")]
		public object SessionData
		{
			get { return null; }
		}

		#region Constructors

        /// <summary>
        /// Assigning through the BarFactory property rather than the field hooks the factory's bar
        /// events, and registration with ProviderManager happens on every construction.
        /// </summary>
        public MBTrading()
		{
			BarFactory = new DrameTix.Providers.BarFactory();
			ProviderManager.Add(this);
		}

		#endregion

		#region MbtCOM Events

		/// <summary>
		/// Internal accessors that return whatever COM objects are currently assigned, null
		/// initially.
		/// </summary>
		internal MbtOrderClient GetOrderClient()
		{
			return orderClient;
		}

		internal MbtComMgr GetComManager()
		{
			return comMgr;
		}

		#endregion

		#region IMarketDataProvider

		/// <summary>
		/// The setter detaches the three handlers from the old factory before attaching them to the
		/// new one, so a replaced factory no longer forwards bars and setting the same factory
		/// twice does not double its handlers. Null is allowed; the trade and quote callbacks check
		/// for it and then skip bar building.
		/// </summary>
		[Category("Bar Factory")]
        public IBarFactory BarFactory
		{
			get { return barFactory; }
			set
            {
				if (barFactory != null)
                {
					barFactory.NewBar -= OnNewBar;
					barFactory.NewBarOpen -= OnNewBarOpen;
                    barFactory.NewBarSlice -= OnNewBarSlice;
				}
				barFactory = value;
                if (barFactory != null)
                {
					barFactory.NewBar += OnNewBar;
					barFactory.NewBarOpen += OnNewBarOpen;
                    barFactory.NewBarSlice += OnNewBarSlice;
				}
			}
		}

		/// <summary>
		/// Optional; when set, each trade, quote, bar and bar open passes through it, and a null
		/// result drops the item before any event fires. Depth updates and bar slices skip it.
		/// </summary>
		[Browsable(false)]
		public IMarketDataFilter MarketDataFilter { get; set; }

		/// <summary>
		/// Turns one FIX market data request into advise or unadvise calls per related symbol. Only
		/// the first MDEntryType decides the kind: '2' means trades, '0' or '1' mean top-of-book
		/// quotes when MarketDepth is 1 and level 2 otherwise, and any other entry type matches no
		/// map, so nothing is sent. For example, a subscribe with entry type '0', MarketDepth 0 and
		/// two symbols adds both to level2Subscriptions and advises each with type 2.
		/// </summary>
		public void SendMarketDataRequest(FIXMarketDataRequest request)
		{
			// While disconnected, the request is dropped after an error event and no exception
			// reaches the caller.
			if (!IsConnected)
			{
				OnProviderError(Language.UNABLE_TO_SEND_REQUEST_DISCONNECTED);
				return;
			}

			// At most one of these flags ends up true, so each symbol gets at most one advise or
			// unadvise call per request.
			bool marketDepth = false;
			bool setTrades = false;
			bool level2 = false;

			// process MBT subscriptions and unsubscriptions

			// Entry Types Group - get group with depth info
			if (request.NoMDEntryTypes > 0)
			{
				// Entry Types Group - we take first entry only
				FIXMDEntryTypesGroup entryType = request.GetMDEntryTypesGroup(0);

				// determine requested subscription type
				switch (entryType.MDEntryType)
				{
					case '2': // trade
						setTrades = true;
						break;
					case '0': // bid
					case '1': // offer
						// determine requested market depth
						if (request.MarketDepth == 1) // top of order book
							marketDepth = true;
						else
							level2 = true;
						break;
				}
			}

			// Related Symbol Group
			for (int i = 0; i < request.NoRelatedSym; i++)
			{
				FIXRelatedSymGroup rs = request.GetRelatedSymGroup(i);
				// The broker symbol derived from this instrument is the key for the subscription
				// maps and the symbol sent in the advise calls.
				Instrument instrument = InstrumentManager.Instruments[rs.Symbol];
				// get MBTrading symbol from instrument
				string mbtSym = instrument.GetSymbol(Name);
				
				switch (request.SubscriptionRequestType)
				{
					case '1': // subscribe
						bool advise = false;
						// type holds the code of the map that changed and is passed along with the
						// advise call.
						int type = 0;
						// The ContainsKey checks make repeated subscribes harmless: a symbol
						// already in the map is not advised again, and unsubscribing a symbol that
						// was never subscribed sends nothing.
						if (marketDepth && !quoteSubscriptions.ContainsKey(mbtSym))
						{
							quoteSubscriptions.Add(mbtSym, instrument);
							type = 1;
							advise = true;
						}
						if (setTrades && !tsSubscriptions.ContainsKey(mbtSym))
						{
							tsSubscriptions.Add(mbtSym, instrument);
							type = 4;
							advise = true;
						}
						if (level2 && !level2Subscriptions.ContainsKey(mbtSym))
						{
							level2Subscriptions.Add(mbtSym, instrument);
							type = 2;
							advise = true;
						}
						// Passes this object, whose IMbtQuotesNotify methods below receive the
						// records for the symbol.
						if (advise) comMgr.Quotes.AdviseSymbol(this, mbtSym, type);
						break;
					case '2': // unsubscribe
						bool unadvise = false;
						int ntype = 0;
						if (marketDepth && quoteSubscriptions.ContainsKey(mbtSym))
						{
							// The entry is removed before UnadviseSymbol, so records that still
							// arrive for the symbol are already dropped by the callbacks' map
							// lookups.
							quoteSubscriptions.Remove(mbtSym);
							ntype = 1;
							unadvise = true;
						}
						if (setTrades && tsSubscriptions.ContainsKey(mbtSym))
						{
							tsSubscriptions.Remove(mbtSym);
							ntype = 4;
							unadvise = true;
						}
						if (level2 && level2Subscriptions.ContainsKey(mbtSym))
						{
							level2Subscriptions.Remove(mbtSym);
							ntype = 2;
							unadvise = true;
						}
						if (unadvise)
						{
							comMgr.Quotes.UnadviseSymbol(this, mbtSym, ntype);
						}
						break;
					default:
						// Any SubscriptionRequestType other than '1' or '2' throws on the first
						// symbol, before any map changes; a request with no related symbols never
						// checks the type.
						throw new ArgumentException(string.Format(Language.BAD_SUBSCRIPTION_REQUEST_TYPE, request.SubscriptionRequestType));
				}
			}
		}

		#endregion

		#region IProvider

		public event EventHandler Connected;
		public event EventHandler Disconnected;
		public event ProviderErrorEventHandler Error;
		public event EventHandler StatusChanged;

		[Category("Information")]
		public string Name { get { return Language.PROVIDER_NAME; } }
		[Category("Information")]
		public string URL { get { return Language.PROVIDER_URL; } }
		[Category("Information")]
		public string Title { get { return Language.PROVIDER_TITLE; } }
		[Category("Information")]
		public byte Id { get { return 6; } }

		/// <summary>
		/// True only while both the NYC and Chicago quote servers are open; the order connection's
		/// state plays no part.
		/// </summary>
		[Category("Status")]
		public bool IsConnected { get { return marketOpened && marketConnected; } }
		[Category("Status")]
		public ProviderStatus Status { get { return IsConnected ? ProviderStatus.Connected : ProviderStatus.Disconnected; } }

		/// <summary>
		/// Calls the parameterless Connect, then passes this provider and the timeout to
		/// ProviderManager.WaitConnected.
		/// </summary>
		public void Connect(int timeout)
		{
			Connect();
			ProviderManager.WaitConnected(this, timeout);
		}

		/// <summary>
		/// Returns at once unless both quote servers are up, so with only one open it leaves the
		/// quote and order connections as they are.
		/// </summary>
		public void Disconnect()
		{
			if (!IsConnected) return;

			// Unadvise MBT quotes
			comMgr.Quotes.UnadviseAll(this);

			// Disconnect MbtComMgr
			comMgr.Quotes.Disconnect();

			// Clear subscription maps
			quoteSubscriptions.Clear();
			// Clearing lets subscribe requests after a reconnect pass the ContainsKey checks and
			// advise again.
			tsSubscriptions.Clear();
			level2Subscriptions.Clear();

			// Disconnected is not raised here; it comes from OnQuoteConnectionStateChange once
			// both quote servers report closed.
			orderClient.Disconnect();
		}

		public void Shutdown()
		{
			Disconnect();
		}

		/// <summary>
		/// Raises Error with a ProviderError stamped with Clock.Now; the message-only overload
		/// passes -1 for both code and connection index. With no subscribers the error is
		/// discarded.
		/// </summary>
		void OnProviderError(int code, int connectionIndex, String message)
		{
			if (Error != null)
				Error(new ProviderErrorEventArgs(new ProviderError(Clock.Now, this, code, connectionIndex, message)));
		}

		void OnProviderError(String message)
		{
			OnProviderError(-1, -1, message);
		}

		void OnConnected()
		{
			if (Connected != null)
				Connected(this, EventArgs.Empty);
		}

		void OnDisconnected()
		{
			if (Disconnected != null)
				Disconnected(this, EventArgs.Empty);
		}

		#endregion

		#region IMbtQuotesNotify

		public void OnOptionsData(ref OPTIONSRECORD pRec)
		{
			// currently does not support options quotes
		}

		/// <summary>
		/// Converts a time-and-sales record for a subscribed symbol into a Trade, raises NewTrade
		/// and then hands the trade to the bar factory.
		/// </summary>
		public void OnTSData(ref TSRECORD pRec)
		{
			IFIXInstrument instrument;
			// ignore symbols which were not subscribed
			if (!tsSubscriptions.TryGetValue(pRec.bstrSymbol, out instrument)) return;

			// Only the record's time of day is kept, and the date comes from the current UTC date:
			// a record stamped 14:30:05 becomes today's UTC date at 14:30:05 with Kind Utc, which
			// ToLocalTime converts in ExchangeTime mode.
			var datetime = DateTime.UtcNow.Date.Add(pRec.UTCDateTime.TimeOfDay);

			Trade trade = new Trade(ToDateTimeMode(datetime), pRec.dPrice, pRec.lSize);

			if (MarketDataFilter != null)
				trade = MarketDataFilter.FilterTrade(trade, instrument.Symbol);

			if (trade != null)
			{
                if (NewTrade != null)
                    NewTrade(this, new TradeEventArgs(trade, instrument, this));
                if (barFactory != null)
                    barFactory.OnNewTrade(instrument, trade);
			}
		}

		public void OnQuoteData(ref QUOTERECORD pQuote)
		{
			IFIXInstrument instrument;
			// ignore symbols which were not subscribed
			if (!quoteSubscriptions.TryGetValue(pQuote.bstrSymbol, out instrument)) return;

			// Quotes keep the record's full UTCDateTime, unlike trades and depth, which rebuild
			// the date from the current UTC day.
			var datetime = pQuote.UTCDateTime;

			Quote quote = new Quote(ToDateTimeMode(datetime),
				pQuote.dBid, pQuote.lBidSize,
				pQuote.dAsk, pQuote.lAskSize);

			if (MarketDataFilter != null)
				quote = MarketDataFilter.FilterQuote(quote, instrument.Symbol);

			if (quote != null)
			{
				if (NewQuote != null)
					NewQuote(this, new QuoteEventArgs(quote, instrument, this));
				if (barFactory != null)
					barFactory.OnNewQuote(instrument, quote);
			}
		}

		/// <summary>
		/// Emits one MarketDepth row per level 2 record for a subscribed symbol; unlike trades and
		/// quotes, these bypass MarketDataFilter and the bar factory.
		/// </summary>
		public void OnLevel2Data(ref LEVEL2RECORD pRec)
		{
			IFIXInstrument instrument;
			// ignore symbols which were not subscribed
			if (!level2Subscriptions.TryGetValue(pRec.bstrSymbol, out instrument)) return;

			MDSide side;
			// A side other than bid or offer throws ArgumentException out of the callback.
			switch (pRec.side)
			{
				case enumMarketSide.enumMarketSideOffer:
					side = MDSide.Offer;
					break;
				case enumMarketSide.enumMarketSideBid:
					side = MDSide.Bid;
					break;
				default:
					throw new ArgumentException("Unknown enumMarketSide value: " + pRec.side);
			}

            var datetime = DateTime.UtcNow.Date.Add(pRec.UTCTime.TimeOfDay);

			// The row carries this provider's Id plus the record's MMID and source; position and
			// operation are given fixed values rather than taken from the record.
			MarketDepth marketDepth = new MarketDepth(
				ToDateTimeMode(datetime),
				Id,
				pRec.bstrMMID,
				pRec.bstrSource,
				-1,
				MDOperation.Undefined,
				side,	
				pRec.dPrice,
				pRec.lSize
			);

			if (NewMarketDepth != null)
				NewMarketDepth(this, new MarketDepthEventArgs(marketDepth, instrument, this));
		}

		/// <summary>
		/// LocalTime ignores the feed time and returns Clock.Now, ExchangeTime converts the feed
		/// time with ToLocalTime, which treats an Unspecified Kind as UTC, and ExchangeUTCTime
		/// returns it unchanged. Other values can only come from casts, and they throw.
		/// </summary>
		private DateTime ToDateTimeMode(DateTime dt)
		{
			switch (DateTimeMode)
			{
				case DateTimeMode.LocalTime:
					return Clock.Now;
				case DateTimeMode.ExchangeTime:
					return dt.ToLocalTime();
				case DateTimeMode.ExchangeUTCTime:
					return dt;
				default:
					throw new ArgumentException(string.Format("Unsupported DateTimeMode {0}", DateTimeMode));
			}
		}

		/// <summary>
		/// Tracks the NYC and Chicago quote servers in separate flags. For example: NYC opens (no
		/// event), Chicago opens (Connected fires and accounts load), NYC closes (no event,
		/// IsConnected is false), Chicago closes (Disconnected fires). Connected fires each time
		/// one server opens while the other is already open; states other than opened and closed
		/// are only traced.
		/// </summary>
		void OnQuoteConnectionStateChange(enumServerIndex serverIndex, enumConnectionState dwNewState)
		{
			Trace.WriteLine(String.Format("OnQuoteConnectionStateChange({0}, {1})", serverIndex, dwNewState));

			switch (dwNewState)
			{
				case enumConnectionState.enumConnectionState_OPENED:
					bool sk = false;
					switch (serverIndex)
					{
						case enumServerIndex.SERVER_INDEX_NYC_QUOTE:
							marketOpened = true;
							break;
						case enumServerIndex.SERVER_INDEX_CHICAGO_QUOTE:
							marketConnected = true;
							break;
						default:
							sk = true;
							break;
					}
					// sk marks a server index that is neither quote server, so its connections
					// never raise Connected or load accounts.
					if (!sk && IsConnected)
					{
						OnConnected();

						//issue MbtAccount.Load() to all accounts to get account state
						foreach (MbtAccount account in comMgr.OrderClient.Accounts)
							account.Load();
					}
					break;

				case enumConnectionState.enumConnectionState_CLOSED:
					bool k = false;
					switch (serverIndex)
					{
						case enumServerIndex.SERVER_INDEX_NYC_QUOTE:
							marketOpened = false;
							break;
						case enumServerIndex.SERVER_INDEX_CHICAGO_QUOTE:
							marketConnected = false;
							break;
						default:
							k = true;
							break;
					}
					// Disconnected needs both flags false, so closing one server while the other
					// stays up raises nothing.
					if (!k && !marketOpened && !marketConnected)
						OnDisconnected();
					break;
			}
		}

		#endregion

		#region BarFactory

		/// <summary>
		/// Re-raises factory bars after filtering, with this provider as the sender and as the
		/// provider in the new BarEventArgs.
		/// </summary>
		void OnNewBar(object sender, BarEventArgs args)
		{
			Bar bar = args.Bar;
			if (MarketDataFilter != null)
				bar = MarketDataFilter.FilterBar(bar, args.Instrument.Symbol);
			if (bar != null)
			{
				if (NewBar != null)
					NewBar(this, new BarEventArgs(bar, args.Instrument, this));
			}
		}

		void OnNewBarOpen(object sender, BarEventArgs args)
		{
			Bar bar = args.Bar;
			if (MarketDataFilter != null)
				bar = MarketDataFilter.FilterBarOpen(bar, args.Instrument.Symbol);
			if (bar != null)
			{
				if (NewBarOpen != null)
					NewBarOpen(this, new BarEventArgs(bar, args.Instrument, this));
			}
		}

		/// <summary>
		/// Slices are forwarded without filtering, and only BarSize is carried over.
		/// </summary>
		void OnNewBarSlice(object sender, BarSliceEventArgs args)
		{
            if (NewBarSlice != null)
				NewBarSlice(this, new BarSliceEventArgs(args.BarSize, this));
		}

		#endregion

        #region IExecutionProvider
		
		public event ExecutionReportEventHandler ExecutionReport;
		public event OrderCancelRejectEventHandler OrderCancelReject;

		/// <summary>
		/// Maps the order's side, order type and time in force to the client's numeric codes and
		/// submits the order. It then either registers a tracker under the returned token or
		/// reports an immediate rejection. An unsupported side, order type or time in force throws
		/// NotSupportedException before anything is sent.
		/// </summary>
		public void SendNewOrderSingle(NewOrderSingle order)
        {
			if (!IsConnected)
			{
				OnProviderError(Language.UNABLE_TO_SEND_REQUEST_DISCONNECTED);
				return;
			}

			string accountSemiDelimited = "";
			// FIX tag 1 is Account; when the order has it, it overrides DefaultAccount.
			if (order.ContainsField(1))
				accountSemiDelimited = order.Account;
			else
				accountSemiDelimited = accountId;

            // find account
			MbtAccount account = orderClient.Accounts.FindBySemiDelimited(accountSemiDelimited);
            // find symbol
			Instrument instrument = InstrumentManager.Instruments[order.Symbol];

            // get MBTrading symbol and exchange from common instrument
			string symbol = instrument.GetSymbol(Name);
			// Symbol and exchange both come from the instrument's mapping for this provider's
			// Name.
			string exchange = instrument.GetSecurityExchange(Name);

			// find matching order type
			int orderType;
			switch (order.Side)
			{
				case Side.Buy: orderType = 10000; break;
				case Side.Sell: orderType = 10001; break;
				case Side.SellShort: orderType = 10002; break;
				default: throw new NotSupportedException(string.Format("Order Side {0} is not supported by MBTrading", order.Side));
			}

			// find matching price type
			int priceType;
			double price, stopPrice, trailingOffset;
			// Each order type fills only the prices it uses and zeroes the rest: a Limit at 25.5
			// sends price 25.5 and stop 0, and a StopLimit sends both. TrailingStop sends
			// order.Price together with TrailingAmt as the offset.
			switch (order.OrdType)
			{
				case OrdType.Market: priceType = 10031; price = 0; stopPrice = 0; trailingOffset = 0; break;
				case OrdType.Limit: priceType = 10030; price = order.Price; stopPrice = 0; trailingOffset = 0; break;
				case OrdType.Stop: priceType = 10032; price = 0; stopPrice = order.StopPx; trailingOffset = 0; break;
				case OrdType.StopLimit: priceType = 10033; price = order.Price; stopPrice = order.StopPx; trailingOffset = 0; break;
				case OrdType.TrailingStop: priceType = 10034; price = order.Price; stopPrice = 0; trailingOffset = order.TrailingAmt; break;
				default: throw new NotSupportedException(string.Format("OrdType {0} is not supported by MBTrading", order.OrdType));
			}

			// find matching time in force attr
			int attributes;
			switch (order.TimeInForce)
			{
				case TimeInForce.Day: attributes = 10011; break;
				case TimeInForce.GoodTillCancel: attributes = 10008; break;
				case TimeInForce.ImmediateOrCancel: attributes = 10010; break;
				default: throw new NotSupportedException(string.Format("TimeInForce {0} is not supported by MBTrading", order.TimeInForce));
			}

			int strikePxMonth = 0;
			int strikePxYear = 0;
			double strikePx = 0;
			// Option and future option orders send maturity month and year; only future options
			// also send StrikePrice.
			if (order.SecurityType == Language.OPTION_TYPE || order.SecurityType == Language.FUTURE_OPTION_TYPE)
			{
				var maturityDate = order.MaturityDate;
				strikePxMonth = maturityDate.Month;
				strikePxYear = order.MaturityDate.Year;

				if (order.SecurityType == Language.FUTURE_OPTION_TYPE)
					strikePx = order.StrikePrice;
			}

			// The reply string serves twice: on success it holds the token registered below, and
			// on failure it holds the rejection text.
			String replyMessage = null;

			//Send new order
			bool success = orderClient.Submit(
				orderType,
				(int)order.OrderQty,
				symbol,
				price,
				stopPrice,
				attributes,
				10020,
				priceType,
				10042,
				0,
				account, 
				exchange, 
				"",
				trailingOffset,
				0,
				new DateTime(0),
				new DateTime(0),
				strikePxMonth,
				strikePxYear,
				strikePx,
				"", 0, -1, 0, "", true, ref replyMessage);

			//Submit status message
			if (success)
			{
                // remember order token
				sendOrderMap.Register(replyMessage, new OrderTracker(order));
			}
			else
			{
				// A synchronous failure produces a Rejected execution report at once, and no
				// tracker is stored in either map.
				ExecutionReport er = CreateExecutionReport(new OrderTracker(order));
				er.ClOrdID = order.ClOrdID;
				er.ExecType = ExecType.Rejected;
				er.OrdStatus = OrdStatus.Rejected;
				er.Text = replyMessage;
				OnExecutionReport(er);
			}
		}

		/// <summary>
		/// Finds the broker order number by scanning cancelMap for the tracker whose order ClOrdID
		/// equals OrigClOrdID, and the first match wins. Orders still waiting for their
		/// MBTORDER_TOKEN event are only in sendOrderMap, so they get the bad ClOrdID error.
		/// </summary>
		public void SendOrderCancelRequest(OrderCancelRequest request)
        {
			if (!IsConnected)
			{
				OnProviderError(Language.UNABLE_TO_SEND_REQUEST_DISCONNECTED);
				return;
			}

			// find order by ClOrdID
			string orderNumber = null;
			foreach (var item in cancelMap.GetAllTrackers())
			{
				if (item.Value.Order().ClOrdID == request.OrigClOrdID)
				{
					orderNumber = item.Key;
					break;
				}
			}

			if (orderNumber == null)
			{
				OnProviderError(string.Format(Language.UNABLE_TO_CANCEL_ORDER_BAD_ORIG_CLORD_ID, request.OrigClOrdID));
				return;
			}

			String replyMessage = null;
			// A failed cancel raises only a provider error, not an OrderCancelReject; a successful
			// one produces no report until history events arrive.
			bool success = orderClient.Cancel(orderNumber, ref replyMessage);

			//Submit status message
			if (!success)
				OnProviderError(string.Format(Language.UNABLE_TO_CANCEL_ORDER, request.OrigClOrdID, orderNumber, replyMessage));
		}

        /// <summary>
        /// Uses the same cancelMap scan and the same order type and time in force codes as new
        /// orders. Quantity, prices and codes go to Replace against the existing order number, and
        /// side, symbol and account are not sent.
        /// </summary>
        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
		{
			if (!IsConnected)
			{
				OnProviderError(Language.UNABLE_TO_SEND_REQUEST_DISCONNECTED);
				return;
			}

			// find order by ClOrdID
			string orderNumber = null;
			foreach (var item in cancelMap.GetAllTrackers())
			{
				if (item.Value.Order().ClOrdID == request.OrigClOrdID)
				{
					orderNumber = item.Key;
					break;
				}
			}

			if (orderNumber == null)
			{
				OnProviderError(string.Format(Language.UNABLE_TO_REPLACE_ORDER_BAD_ORIG_CLORD_ID, request.OrigClOrdID));
				return;
			}

			// find matching price type
			int priceType;
			double price, stopPrice, trailingOffset;
			switch (request.OrdType)
			{
				case OrdType.Market: priceType = 10031; price = 0; stopPrice = 0; trailingOffset = 0; break;
				case OrdType.Limit: priceType = 10030; price = request.Price; stopPrice = 0; trailingOffset = 0; break;
				case OrdType.Stop: priceType = 10032; price = 0; stopPrice = request.StopPx; trailingOffset = 0; break;
				case OrdType.StopLimit: priceType = 10033; price = request.Price; stopPrice = request.StopPx; trailingOffset = 0; break;
				case OrdType.TrailingStop: priceType = 10034; price = request.Price; stopPrice = 0; trailingOffset = request.TrailingAmt; break;
				default: throw new NotSupportedException(string.Format("OrdType {0} is not supported by MBTrading", request.OrdType));
			}

			// find matching time in force attr
			int attributes;
			switch (request.TimeInForce)
			{
				case TimeInForce.Day: attributes = 10011; break;
				case TimeInForce.GoodTillCancel: attributes = 10008; break;
				case TimeInForce.ImmediateOrCancel: attributes = 10010; break;
				default: throw new NotSupportedException(string.Format("TimeInForce {0} is not supported by MBTrading", request.TimeInForce));
			}

			String replyMessage = null;
			bool success = orderClient.Replace(
				orderNumber,
				(int) request.OrderQty,
				0,
				priceType,
				attributes,
				price,
				stopPrice,
				trailingOffset,
				0,
				0,
				0,
				true,
				ref replyMessage);

			//Submit status message
			if (success)
			{
				// Dictionary.Add throws ArgumentException if this order number already has a
				// replace awaiting its token or reject event.
				pendingReplacements.Add(orderNumber, request);
			}
			else
			{
				// An immediate replace failure is answered with an OrderCancelReject built from
				// the request, with status New and the reply text.
				OrderCancelReject ocj = CreateOrderCancelRejectUpdate(request);
				ocj.OrdStatus = OrdStatus.New;
				ocj.CxlRejResponseTo = CxlRejResponseTo.OrderCancelRequest;
				ocj.CxlRejReason = CxlRejReason.UnknownOrder;
				ocj.Text = replyMessage;
				OnOrderCancelReject(ocj);
			}
		}

		public void SendOrderStatusRequest(OrderStatusRequest request)
		{
		}

		#region Helpers

		/// <summary>
		/// Builds a snapshot of every account and position from the order client; when disconnected
		/// it raises an error and returns an empty BrokerInfo.
		/// </summary>
		public BrokerInfo GetBrokerInfo()
		{
			BrokerInfo info = new BrokerInfo();

			if (IsConnected)
			{
				foreach (MbtAccount acc in comMgr.OrderClient.Accounts) //multiple accounts per Broker supported
				{
					// BuyingPower takes CurrentBP, and money fields are added with BaseCurrency as
					// their currency.
					BrokerAccount account = new BrokerAccount(acc.Account);
					account.BuyingPower = acc.CurrentBP;

					account.AddField("Account", acc.Account);
					account.AddField("AcctType", acc.AcctType.ToString());
					account.AddField("Bank", acc.Bank);
					account.AddField("BaseCurrency", acc.BaseCurrency);
					account.AddField("Branch", acc.Branch);
					account.AddField("Credit", acc.BaseCurrency, acc.Credit.ToString());
					account.AddField("CurrentBP", acc.BaseCurrency, acc.CurrentBP.ToString());
					account.AddField("CurrentEquity", acc.BaseCurrency, acc.CurrentEquity.ToString());
					account.AddField("CurrentExcess", acc.BaseCurrency, acc.CurrentExcess.ToString());
					account.AddField("CurrentOvernightBP", acc.BaseCurrency, acc.CurrentOvernightBP.ToString());
					account.AddField("Customer", acc.Customer);
					account.AddField("DailyRealizedPL", acc.BaseCurrency, acc.DailyRealizedPL.ToString());
					account.AddField("MMRMultiplier", acc.MMRMultiplier.ToString());
					account.AddField("MMRUsed", acc.MMRUsed.ToString());
					account.AddField("MorningBP", acc.BaseCurrency, acc.MorningBP.ToString());
					account.AddField("MorningCash", acc.BaseCurrency, acc.MorningCash.ToString());
					account.AddField("MorningEquity", acc.BaseCurrency, acc.MorningEquity.ToString());
					account.AddField("MorningExcess", acc.BaseCurrency, acc.MorningExcess.ToString());
					account.AddField("MornOvernightBP", acc.BaseCurrency, acc.MornOvernightBP.ToString());
					account.AddField("PermedForEquities", acc.PermedForEquities.ToString());
					account.AddField("PermedForForex", acc.PermedForForex.ToString());
					account.AddField("PermedForFutures", acc.PermedForFutures.ToString());
					account.AddField("PermedForOptions", acc.PermedForOptions.ToString());
					account.AddField("SemiDelimited", acc.SemiDelimited);
					account.AddField("State", acc.State.ToString());

					info.Accounts.Add(account);
				}

				foreach (MbtPosition pos in comMgr.OrderClient.Positions)
				{
					BrokerPosition position = new BrokerPosition();
					position.Symbol = pos.Symbol;

					// A positive AggregatePosition goes to LongQty and anything else to ShortQty
					// as a positive number: for -300, ShortQty is 300 while Qty stays -300, and 0
					// gives ShortQty 0.
					if (pos.AggregatePosition > 0)
						position.LongQty = pos.AggregatePosition;
					else
						position.ShortQty = -pos.AggregatePosition;

					position.Qty = pos.AggregatePosition;

					position.AddCustomField("AggregatePosition", pos.AggregatePosition.ToString());
					position.AddCustomField("CloseableShares", pos.CloseableShares.ToString());
					position.AddCustomField("Commission", pos.Commission.ToString());
					position.AddCustomField("IntradayPosition", pos.IntradayPosition.ToString());
					position.AddCustomField("IntradayPrice", pos.IntradayPrice.ToString());
					position.AddCustomField("MMRPct", pos.MMRPct.ToString());
					position.AddCustomField("MMRUsed", pos.MMRUsed.ToString());
					position.AddCustomField("OvernightPosition", pos.OvernightPosition.ToString());
					position.AddCustomField("OvernightPrice", pos.OvernightPrice.ToString());
					position.AddCustomField("PendingBuyShares", pos.PendingBuyShares.ToString());
					position.AddCustomField("PendingSellShares", pos.PendingSellShares.ToString());
					position.AddCustomField("RealizedPNL", pos.RealizedPNL.ToString());

					// Positions attach to the account added above under the same account string,
					// so the account loop must run first.
					BrokerAccount account = info.Accounts[pos.Account.Account];
					account.AddPosition(position);
				}
			}
			else
				OnProviderError(Language.UNABLE_TO_SEND_REQUEST_DISCONNECTED);

			return info;
		}

		#endregion

		#region Order client events

		private void OnOrderAcknowledge(MbtOpenOrder pOpenOrder)
		{
		}

		private void OnOrderModified(MbtOpenOrder pOpenOrder)
		{
		}

		private void OnOrderPendingReplace(MbtOpenOrder pOpenOrder)
		{
		}

		private void OnOrderPendingCancel(MbtOpenOrder pOpenOrder)
		{
		}

		private void OnOrderPendingNew(MbtOpenOrder pOpenOrder)
		{
		}

		private void OnOrderRejected(MbtOpenOrder pOpenOrder)
		{
		}

		/// <summary>
		/// Drives the order lifecycle from history events. MBTORDER_TOKEN only links the token to
		/// the order number and builds no report. Each other known event finds the tracker by order
		/// number and builds an execution report or a cancel reject. Unknown order numbers or event
		/// names raise provider errors.
		/// </summary>
		private void OnOrderHistory(MbtOrderHistory pOrderHistory)
		{
			// skip processing if not necessary
			if (pOrderHistory.Event == "MBTORDER_UPDATE") return;

			OrderTracker sendOrder = null;
			// remember created execution report
			ExecutionReport er = null;

			switch (pOrderHistory.Event)
			{
				case "MBTORDER_TOKEN":
					// find send order request by token
					// remember ref and create order id pair
					if (sendOrderMap.TryGetTracker(pOrderHistory.Token, out sendOrder))
					{
						// The token key is dropped once the order number is known, and every later
						// event is found by order number.
						sendOrderMap.Unregister(pOrderHistory.Token);
						cancelMap.Register(pOrderHistory.OrderNumber, sendOrder);
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_SUBMIT_MESSAGE_STALE_TOKEN, pOrderHistory.Token));
					}
					break;

				case "MBTORDER_ACKNOWLEDGE":
				case "MBTORDER_OPEN":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.New;
						er.OrdStatus = OrdStatus.New;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_SUBMIT_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_CANCELED":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.Rejected;
						er.OrdStatus = OrdStatus.Rejected;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_CANCEL_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_MODIFIED":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						// ApplyFill records this fill before the report is built, so AvgPx, CumQty
						// and LeavesQty already include it. If RemainingQty() then returns 0 the
						// report is Filled, otherwise Partial, and LastPx and LastQty carry this
						// fill's values.
						sendOrder.ApplyFill(pOrderHistory.Price, pOrderHistory.Quantity);
						er = CreateExecutionReport(sendOrder);
						if (sendOrder.RemainingQty() == 0)
						{
							er.ExecType = ExecType.Filled;
							er.OrdStatus = OrdStatus.Filled;
						}
						else
						{
							er.ExecType = ExecType.Partial;
							er.OrdStatus = OrdStatus.Partial;
						}
						er.LastPx = pOrderHistory.Price;
						er.LastQty = (double)pOrderHistory.Quantity;						
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_MODIFIED_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_OUT":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.PendingCancel;
						er.OrdStatus = OrdStatus.PendingCancel;
						er.OrigClOrdID = sendOrder.Order().ClOrdID;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_OUT_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_OUT_BY_SYSTEM":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.Canceled;
						er.OrdStatus = OrdStatus.Canceled;
						er.OrigClOrdID = sendOrder.Order().ClOrdID;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_OUT_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_OUT_BY_EXCHANGE":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.PendingReplace;
						er.OrdStatus = OrdStatus.PendingReplace;
						er.OrigClOrdID = sendOrder.Order().ClOrdID;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_OUT_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_REPLACE_TOKEN":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						er = CreateExecutionReport(sendOrder);
						er.ExecType = ExecType.Replace;
						er.OrdStatus = OrdStatus.New;
						// The pending request supplies the new ClOrdID, prices, quantity, order
						// type and time in force; the indexer throws KeyNotFoundException when no
						// replace is pending for this order number.
						FIXOrderCancelReplaceRequest replacement = pendingReplacements[pOrderHistory.OrderNumber];
						pendingReplacements.Remove(pOrderHistory.OrderNumber);
						er.ClOrdID = replacement.ClOrdID;
						er.OrigClOrdID = replacement.OrigClOrdID;
						er.Price = replacement.Price;
						er.StopPx = replacement.StopPx;
						er.OrderQty = replacement.OrderQty;
						((FIXExecutionReport)er).OrdType = replacement.OrdType;
						((FIXExecutionReport)er).TimeInForce = replacement.TimeInForce;
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_REPLACE_TOKEN_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				case "MBTORDER_REPLACE_REJECTED":
					// find send order request by order id
					if (cancelMap.TryGetTracker(pOrderHistory.OrderNumber, out sendOrder))
					{
						// The broker message is both traced and sent as the reject's Text.
						Trace.WriteLine(Language.REPLACEMENT_REJECTED + pOrderHistory.Message);
						//Remove from outstanding requests.
						FIXOrderCancelReplaceRequest req;
						req = pendingReplacements[pOrderHistory.OrderNumber];
						pendingReplacements.Remove(pOrderHistory.OrderNumber);
						// The reject is built from the stored request, so its ClOrdID and
						// OrigClOrdID match what the caller sent with the replace.
						OrderCancelReject ocj = CreateOrderCancelRejectUpdate(req);
						ocj.OrdStatus = OrdStatus.New;
						ocj.CxlRejResponseTo = CxlRejResponseTo.OrderCancelRequest;
						ocj.CxlRejReason = CxlRejReason.UnknownOrder;
						ocj.Text = pOrderHistory.Message;
						OnOrderCancelReject(ocj);
					}
					else
					{
						OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_REPLACE_REJECT_MESSAGE_STALE_ORDER_ID, pOrderHistory.OrderNumber));
					}
					break;

				default:
					OnProviderError(string.Format(Language.UNABLE_TO_PROCESS_UNKNOWN_EVENT_TYPE, pOrderHistory.Event));
					break;
			}

			// discovered execution report? refill and fire update event
			if (er != null)
			{
				// fill execution report with default values unless it already has...
				if (!er.ContainsField(11))
					er.ClOrdID = sendOrder.Order().ClOrdID;
				// Tags 11 (ClOrdID) and 41 (OrigClOrdID) are filled from the original order only
				// when the case above left them unset, which keeps the replacement ids set for
				// MBTORDER_REPLACE_TOKEN.
				if (!er.ContainsField(41))
					er.OrigClOrdID = sendOrder.Order().ClOrdID;				
				// OrderID, ExecID and Text are overwritten on every report, so Text always carries
				// the history message.
				er.OrderID = pOrderHistory.OrderNumber;
				er.ExecID = pOrderHistory.ExecId.ToString();
				// this message contains deletion reason - can be transparently passed without change
				er.Text = pOrderHistory.Message;
				// broadcast new execution report
				OnExecutionReport(er);
			}
		}

		/// <summary>
		/// Copies instrument and order fields from the tracked order and cumulative fill state from
		/// the tracker; LastPx and LastQty start at 0, and only MBTORDER_MODIFIED sets them.
		/// </summary>
		private ExecutionReport CreateExecutionReport(OrderTracker req)
		{
			//Create execution report
			ExecutionReport report = new ExecutionReport();
			// TransactTime is the local clock when the report is created, not the broker's event
			// time.
			report.TransactTime = Clock.Now;

			//copy instrument property from sendOrder
			report.Symbol = req.Order().Symbol;
			report.SecurityType = req.Order().SecurityType;
			report.SecurityExchange = req.Order().SecurityExchange;
			report.Currency = req.Order().Currency;

			//copy orderproperty from sendOrder
			report.Side = req.Order().Side;
			report.OrdType = req.Order().OrdType;
			report.TimeInForce = req.Order().TimeInForce;
			report.OrderQty = req.Order().OrderQty;
			report.Price = req.Order().Price;
			report.StopPx = req.Order().StopPx;

			//copy execution status from pOrder
			report.LastPx = 0;
			report.LastQty = 0;
			report.AvgPx = req.AveragePrice();
			report.CumQty = (double) req.FilledQty();
			report.LeavesQty = (double) req.RemainingQty();

			//Return populated report
			return report;
		}

        private void OnExecutionReport(ExecutionReport er)
        {
			if (ExecutionReport != null)
				ExecutionReport(this, new ExecutionReportEventArgs(er));
        }

		/// <summary>
		/// The reject carries only ids and the current time; callers set status, reason and text.
		/// </summary>
		OrderCancelReject CreateOrderCancelRejectUpdate(FIXOrderCancelReplaceRequest o)
        {
            OrderCancelReject ocj = new OrderCancelReject();
            ocj.TransactTime = Clock.Now;
            ocj.OrderID = o.OrderID;
            ocj.ClOrdID = o.ClOrdID;
            ocj.OrigClOrdID = o.OrigClOrdID;
            return ocj;
        }

        private void OnOrderCancelReject(OrderCancelReject er)
        {
			if (OrderCancelReject != null)
				OrderCancelReject(this, new OrderCancelRejectEventArgs(er));
        }

		#region Diagnostics

		/// <summary>
		/// Writes the listed properties as "- name=value" lines to the console, with a blank line
		/// at the end; the other two overloads do the same for accounts and history records.
		/// </summary>
		private void Dump(MbtOpenOrder o)
		{
			List<string> output = new List<string>();
			output.Add("MBTOpenOrder");
			output.Add("- account=" + o.Account.SemiDelimited);
			output.Add("- acknowledged=" + o.Acknowledged);
			output.Add("- buySell=" + o.BuySell);
			output.Add("- capacity=" + o.Capacity);
			output.Add("- currentEvent=" + o.CurrentEvent);
			output.Add("- date=" + o.Date);
			output.Add("- discPrice=" + o.DiscPrice);
			output.Add("- displayQuantity=" + o.DisplayQuantity);
			output.Add("- orderNumber=" + o.OrderNumber);
			output.Add("- orderType=" + o.OrderType);
			output.Add("- PrefMMID=" + o.PrefMMID);
			output.Add("- price=" + o.Price);
			output.Add("- quantity=" + o.Quantity);
			output.Add("- remoteID=" + o.RemoteID);
			output.Add("- replaceable=" + o.Replaceable);
			output.Add("- route=" + o.Route);
			output.Add("- sharesFilled=" + o.SharesFilled);
			output.Add("- stopPrice=" + o.StopPrice);
			output.Add("- symbol=" + o.Symbol);
			output.Add("- timeInForce=" + o.TimeInForce);
			output.Add("- token=" + o.Token);
			output.Add("- traderID=" + o.TraderID);
			output.Add("- trailingOffset=" + o.TrailingOffset);
			output.Add("- UTCDateTime=" + o.UTCDateTime);
			output.Add("- volumeType=" + o.VolumeType);
			output.Add("");
			Console.WriteLine(string.Join(Environment.NewLine, output.ToArray()));
		}

		private void Dump(MbtAccount acc)
		{
			List<string> output = new List<string>();
			output.Add("MBTAccount");
			output.Add("- account=" + acc.Account);
			output.Add("- acctType=" + acc.AcctType);
			output.Add("- bank=" + acc.Bank);
			output.Add("- baseCurrency=" + acc.BaseCurrency);
			output.Add("- branch=" + acc.Branch);
			output.Add("- credit=" + acc.Credit);
			output.Add("- currentBP=" + acc.CurrentBP);
			output.Add("- currentEquity=" + acc.CurrentEquity);
			output.Add("- currentExcess=" + acc.CurrentExcess);
			output.Add("- currentOvernightBP=" + acc.CurrentOvernightBP);
			output.Add("- customer=" + acc.Customer);
			output.Add("- account=" + acc.Account);
			output.Add("- dailyRealizedPL=" + acc.DailyRealizedPL);
			output.Add("- MMRMultiplier=" + acc.MMRMultiplier);
			output.Add("- MMRUsed=" + acc.MMRUsed);
			output.Add("- morningBP=" + acc.MorningBP);
			output.Add("- morningCash=" + acc.MorningCash);
			output.Add("- morningEquity=" + acc.MorningEquity);
			output.Add("- morningExcess=" + acc.MorningExcess);
			output.Add("- mornOvernightBP=" + acc.MornOvernightBP);
			output.Add("- permedForEquities=" + acc.PermedForEquities);
			output.Add("- permedForForex=" + acc.PermedForForex);
			output.Add("- permedForFutures=" + acc.PermedForFutures);
			output.Add("- permedForOptions=" + acc.PermedForOptions);
			output.Add("- semiDelimited=" + acc.SemiDelimited);
			output.Add("- state=" + acc.State);
			output.Add("");
			Console.WriteLine(string.Join(Environment.NewLine, output.ToArray()));
		}

		private void Dump(MbtOrderHistory o)
		{
			List<string> output = new List<string>();
			output.Add("MBTOrderHistory");
			output.Add("- account=" + o.Account.SemiDelimited);
			output.Add("- buySell=" + o.BuySell);
			output.Add("- capacity=" + o.Capacity);
			output.Add("- contractsAhead=" + o.ContractsAhead);
			output.Add("- date=" + o.Date);
			output.Add("- discPrice=" + o.DiscPrice);
			output.Add("- displayQuantity=" + o.DisplayQuantity);
			output.Add("- event=" + o.Event);
			output.Add("- execId=" + o.ExecId);
			output.Add("- message=" + o.Message);
			output.Add("- orderNumber=" + o.OrderNumber);
			output.Add("- orderType=" + o.OrderType);
			output.Add("- origTraderID=" + o.OrigTraderID);
			output.Add("- PrefMMID=" + o.PrefMMID);
			output.Add("- price=" + o.Price);
			output.Add("- quantity=" + o.Quantity);
			output.Add("- remoteID=" + o.RemoteID);
			output.Add("- route=" + o.Route);
			output.Add("- sharesFilled=" + o.SharesFilled);
			output.Add("- stopPrice=" + o.StopPrice);
			output.Add("- symbol=" + o.Symbol);
			output.Add("- time=" + o.Time);
			output.Add("- timeInForce=" + o.TimeInForce);
			output.Add("- token=" + o.Token);
			output.Add("- traderID=" + o.TraderID);
			output.Add("- UTCDateTime=" + o.UTCDateTime);
			output.Add("- volumeType=" + o.VolumeType);
			output.Add("");
			Console.WriteLine(string.Join(Environment.NewLine, output.ToArray()));
		}
		#endregion

		#endregion

		#endregion

		public void RegisterOrder(NewOrderSingle order)
		{
		}
	}
}
