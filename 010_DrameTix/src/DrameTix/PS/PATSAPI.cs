/*
 * Connects the trading framework's provider model to the native PatsApi library for instrument
 * lookup, price data and order routing. OnConnect initialises the library, sets the host and price
 * addresses, registers native callbacks and calls Ready. The host link callback then logs on, and
 * the download-complete callback fills dictionaries of exchanges, commodities, contracts, trader
 * accounts and order types. Security definition requests are answered from those tables. Market
 * data requests subscribe prices and set flags on MarketDataRecord objects, which the ticker
 * callback reads to raise trades and quotes. Orders pass through held, queued and sent maps as
 * order-update and fill callbacks arrive, and OnDisconnect logs off, empties the tables and
 * retires the callback delegates.
 */
using AsyncLogging;
using CharCodeConverters;
using CharCodeEditors;
using CommodityCallbacks;
using ContractCallbacks;
using Contracts;
using DebuggingOptionConverters;
using FillCallbacks;
using Keys;
using LinkStateCallbacks;
using NotificationCallbacks;
using OrderCallbacks;
using Orders;
using PatsApiConverters;
using PatsApiDesign;
using PatsInterop;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.Providers.Records;
using StructFormatting;
using SymbolKeys;
using TickerCallbacks;
using TraderAccountSelection;
using Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms.Design;

namespace DrameTix.PS
{
	/// <summary>
	/// Provider for the PATS API covering instruments, market data and execution. Order maps are
	/// guarded by orderLock and market data records by marketDataLock; contract callbacks and readers
	/// lock contracts, and the other reference tables are not locked.
	/// </summary>
	public class PATSAPI : Provider, IInstrumentProvider, IMarketDataProvider, IExecutionProvider, IProvider
	{
		/// <summary>
		/// Set once PatsApi.Initialise succeeds, so a later OnConnect skips initialising again.
		/// ClearSessionData resets it to false after a successful log-off, and the next connect
		/// then initialises again.
		/// </summary>
		private bool isInitialised;

		/// <summary>
		/// Each callback field holds the delegate passed to a native registration, which keeps that
		/// delegate reachable while native code can call it. OnConnect registers a callback only
		/// while its field is null, and clears the field again when registration fails so a later
		/// connect retries.
		/// </summary>
		private LinkStateHandler hostLinkStateHandler;

		private LinkStateHandler priceLinkStateHandler;

		private SimpleCallback logonStatusHandler;

		private SimpleCallback forcedLogoutHandler;

		private SimpleCallback downloadCompleteHandler;

		private TickerUpdateHandler tickerUpdateHandler;

		private OrderUpdateHandler orderUpdateHandler;

		private FillUpdateHandler fillUpdateHandler;

		private ContractUpdateHandler contractAddedHandler;

		private ContractUpdateHandler contractDeletedHandler;

		private CommodityUpdateHandler commodityUpdateHandler;

		// Delegates from earlier sessions stay referenced, as native code may still call them.
		private List<Delegate> retiredHandlers = new List<Delegate>();

		/// <summary>
		/// Created on demand by WriteLog when the first message passes the filter. OnDisconnect
		/// stops it and drops it; OnInitLogging sets it to null without stopping it.
		/// </summary>
		private AsyncLogWriter logWriter;

		/// <summary>
		/// Keyed by exchange Name. When LoadExchanges reads a duplicate name it logs it and keeps
		/// the first entry.
		/// </summary>
		private Dictionary<string, ExchangeStruct> exchanges;

		/// <summary>
		/// Keyed by exchange and contract name. OnSend for security definitions reads it to find
		/// each contract's commodity, and HandleCommodityUpdate adds or replaces entries without
		/// taking a lock.
		/// </summary>
		private Dictionary<SymbolKey, CommodityStruct> commodities;

		/// <summary>
		/// Keyed by exchange, contract name and contract date. The dictionary object itself serves
		/// as the lock for the contract callbacks and for GetContracts.
		/// </summary>
		private Dictionary<ContractKey, ContractStruct> contracts;

		/// <summary>
		/// Keyed by the account string. OnGetBrokerInfo builds one BrokerAccount for each key.
		/// </summary>
		private Dictionary<string, TraderAcctStruct> traderAccounts;

		/// <summary>
		/// Keyed by exchange name together with a numeric order type id. FindOrderType looks
		/// entries up here and returns the stored OrderType string that PATS expects in new and
		/// amended orders.
		/// </summary>
		private Dictionary<TaggedKey, OrderTypeStruct> orderTypes;

		/// <summary>
		/// One record per contract with a live subscription, holding the instrument and its Quotes
		/// and Trades flags. The dictionary is created in OnInitMarketDataProvider, so that method
		/// must run before any market data request or ticker update.
		/// </summary>
		private Dictionary<ContractKey, MarketDataRecord> marketDataRecords;

		private object marketDataLock;

		/// <summary>
		/// Orders whose id from AddOrder starts with a particular resource prefix. They are found
		/// by scanning ClOrdIDs, and an update with status 1 moves one to queuedOrders under its
		/// new id.
		/// </summary>
		private Dictionary<string, OrderTracker> heldOrders;

		/// <summary>
		/// Orders waiting for an update with status 2, which moves them into sentOrders and records
		/// their ClOrdID.
		/// </summary>
		private Dictionary<string, OrderTracker> queuedOrders;

		/// <summary>
		/// Orders keyed by their current PATS order id. Cancels, replaces, fills and most order
		/// updates resolve through this map, and an entry leaves it when it is filled, cancelled or
		/// rejected.
		/// </summary>
		private Dictionary<string, OrderTracker> sentOrders;

		/// <summary>
		/// Maps a client order id to the PATS order id used as the key in sentOrders. After a
		/// replace is confirmed the entry is re-keyed to the replacement ClOrdID.
		/// </summary>
		private Dictionary<string, string> orderIdByClOrdId;

		/// <summary>
		/// Guards the four order maps and the pending cancel and replace requests stored on
		/// trackers. It is created in OnInitExecutionProvider.
		/// </summary>
		private object orderLock;

		private string clientPath;

		/// <summary>
		/// Passed to PatsApi.Initialise. While it equals 'D', OnValidateSettings skips every
		/// network and login check.
		/// </summary>
		private char env;

		private string apiVersion;

		private string applicVersion;

		private bool initReset;

		/// <summary>
		/// PatsApi.SetSuperTas is called only when this is true; when it is false nothing is sent.
		/// </summary>
		private bool superTas;

		private string userApplicId;

		private string userLicense;

		private string hostAddressName;

		private int hostAddressPort;

		private string priceAddressName;

		private int priceAddressPort;

		/// <summary>
		/// Passed to PatsApi.Enable just before Ready is called.
		/// </summary>
		private byte debuggingOption;

		private string userId;

		private string password;

		private string newPassword;

		private bool reset;

		private bool reports;

		/// <summary>
		/// The account used when an order carries no account field, and when an amended order's
		/// account is empty. HandleLogonStatus fills it from the logon's default account only while
		/// it is empty.
		/// </summary>
		private string traderAccount;

		private LogType logFilter;

		/// <summary>
		/// Read by OnGetBrokerInfo to drop positions whose buy and sell quantities are equal.
		/// </summary>
		private bool skipEmptyPositions;

		/// <summary>
		/// The explicit interface events and the MarketDataFilter property forward to the base
		/// Provider members. Subscribing through the interface or through the base class therefore
		/// adds to the same event.
		/// </summary>
		event SecurityDefinitionEventHandler IInstrumentProvider.SecurityDefinition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.SecurityDefinition += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.SecurityDefinition -= value;
			}
		}

		IMarketDataFilter IMarketDataProvider.MarketDataFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.MarketDataFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.MarketDataFilter = value;
			}
		}

		event MarketDataRequestRejectEventHandler IMarketDataProvider.MarketDataRequestReject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.MarketDataRequestReject += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.MarketDataRequestReject -= value;
			}
		}

		event MarketDataSnapshotEventHandler IMarketDataProvider.MarketDataSnapshot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.MarketDataSnapshot += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.MarketDataSnapshot -= value;
			}
		}

		event MarketDataEventHandler IMarketDataProvider.NewMarketData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewMarketData += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewMarketData -= value;
			}
		}

		event QuoteEventHandler IMarketDataProvider.NewQuote
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewQuote += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewQuote -= value;
			}
		}

		event TradeEventHandler IMarketDataProvider.NewTrade
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewTrade += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewTrade -= value;
			}
		}

		event BarEventHandler IMarketDataProvider.NewBar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewBar += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewBar -= value;
			}
		}

		event BarEventHandler IMarketDataProvider.NewBarOpen
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewBarOpen += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewBarOpen -= value;
			}
		}

		event BarSliceEventHandler IMarketDataProvider.NewBarSlice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewBarSlice += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewBarSlice -= value;
			}
		}

		event BarEventHandler IMarketDataProvider.NewMarketBar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewMarketBar += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewMarketBar -= value;
			}
		}

		event MarketDepthEventHandler IMarketDataProvider.NewMarketDepth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewMarketDepth += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewMarketDepth -= value;
			}
		}

		event FundamentalEventHandler IMarketDataProvider.NewFundamental
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewFundamental += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewFundamental -= value;
			}
		}

		event CorporateActionEventHandler IMarketDataProvider.NewCorporateAction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.NewCorporateAction += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.NewCorporateAction -= value;
			}
		}

		event ExecutionReportEventHandler IExecutionProvider.ExecutionReport
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.ExecutionReport += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.ExecutionReport -= value;
			}
		}

		event OrderCancelRejectEventHandler IExecutionProvider.OrderCancelReject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				base.OrderCancelReject += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				base.OrderCancelReject -= value;
			}
		}

		/// <summary>
		/// OnValidateSettings checks that this folder exists. When it is not null, OnConnect
		/// formats it through a resource pattern and passes it to SetClientPath on every connect.
		/// </summary>
		[Category("Settings - API")]
		[Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
		public string ClientPath
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return clientPath;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				clientPath = value;
			}
		}

		/// <summary>
		/// Passed as-is to PatsApi.Initialise. OnInitSettings sets it to 'D', which skips the
		/// network and login validation.
		/// </summary>
		[TypeConverter(typeof(CharCodeConverter))]
		[Editor(typeof(CharCodeSelectorEditor), typeof(UITypeEditor))]
		[DefaultValue('D')]
		[Category("Settings - API")]
		public char Env
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return env;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				env = value;
			}
		}

		/// <summary>
		/// OnInitSettings assigns a resource string here rather than the attribute's default value.
		/// The result is passed to PatsApi.Initialise.
		/// </summary>
		[DefaultValue("v2.8.3")]
		[Category("Settings - API")]
		public string APIVersion
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return apiVersion;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				apiVersion = value;
			}
		}

		[Category("Settings - API")]
		public string ApplicVersion
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return applicVersion;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				applicVersion = value;
			}
		}

		/// <summary>
		/// Passed to PatsApi.Initialise as its reset argument on the first successful connect of a
		/// session.
		/// </summary>
		[DefaultValue(false)]
		[Category("Settings - API")]
		public bool InitReset
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return initReset;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				initReset = value;
			}
		}

		[DefaultValue(false)]
		[Category("Settings - API")]
		public bool SuperTAS
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return superTas;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				superTas = value;
			}
		}

		/// <summary>
		/// When this is blank or whitespace, OnConnect substitutes a resource string; otherwise it
		/// passes the trimmed value to Initialise.
		/// </summary>
		[Category("Settings - API")]
		public string UserApplicID
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return userApplicId;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				userApplicId = value;
			}
		}

		/// <summary>
		/// Handled like UserApplicID: a blank value is replaced by a resource string, and any other
		/// value is trimmed before Initialise.
		/// </summary>
		[Category("Settings - API")]
		public string UserLicense
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return userLicense;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				userLicense = value;
			}
		}

		/// <summary>
		/// Required unless Env is 'D'. OnConnect passes it to SetHostAddress together with the port
		/// converted to its decimal string.
		/// </summary>
		[Category("Settings - Network")]
		public string HostAddressName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return hostAddressName;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				hostAddressName = value;
			}
		}

		/// <summary>
		/// Validation rejects values outside 0 through 65535. The value is sent to SetHostAddress
		/// as text, so 443 becomes "443".
		/// </summary>
		[DefaultValue(0)]
		[Category("Settings - Network")]
		public int HostAddressPort
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return hostAddressPort;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				hostAddressPort = value;
			}
		}

		/// <summary>
		/// Validated and sent to SetPriceAddress in the same way as the host address.
		/// </summary>
		[Category("Settings - Network")]
		public string PriceAddressName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return priceAddressName;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				priceAddressName = value;
			}
		}

		[DefaultValue(0)]
		[Category("Settings - Network")]
		public int PriceAddressPort
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return priceAddressPort;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				priceAddressPort = value;
			}
		}

		/// <summary>
		/// OnConnect passes this byte to PatsApi.Enable, and OnInitSettings sets it to 83.
		/// </summary>
		[DefaultValue((byte)83)]
		[Category("Settings - Debug")]
		[TypeConverter(typeof(DebuggingOptionConverter))]
		public byte DebuggingOption
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return debuggingOption;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				debuggingOption = value;
			}
		}

		/// <summary>
		/// A blank value only raises a validation warning, so a connect can still proceed; the
		/// value is copied into LogonStruct at logon.
		/// </summary>
		[Category("Settings - Login")]
		public string UserID
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return userId;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				userId = value;
			}
		}

		/// <summary>
		/// HandleHostLinkState copies this into LogonStruct on each logon attempt. A blank value
		/// only raises a warning during validation.
		/// </summary>
		[Category("Settings - Login")]
		[PasswordPropertyText(true)]
		public string Password
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return password;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				password = value;
			}
		}

		/// <summary>
		/// Sent in LogonStruct alongside Password at every logon.
		/// </summary>
		[Category("Settings - Login")]
		public string NewPassword
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return newPassword;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				newPassword = value;
			}
		}

		/// <summary>
		/// Converted by FlagFormatter.ToYesNoChar before it is placed in LogonStruct.
		/// </summary>
		[DefaultValue(false)]
		[Category("Settings - Login")]
		public bool Reset
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return reset;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				reset = value;
			}
		}

		/// <summary>
		/// Converted by FlagFormatter.ToYesNoChar in the same way as Reset.
		/// </summary>
		[DefaultValue(false)]
		[Category("Settings - Login")]
		public bool Reports
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return reports;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				reports = value;
			}
		}

		/// <summary>
		/// The selector editor lists accounts from the session tables. Orders fall back to this
		/// value when they carry no account of their own.
		/// </summary>
		[Category("Settings - Login")]
		[Editor(typeof(TraderAccountSelectorEditor), typeof(UITypeEditor))]
		public string TraderAccount
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return traderAccount;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				traderAccount = value;
			}
		}

		/// <summary>
		/// Overridden only to show the setting in the property grid. WriteLog needs this to be true
		/// before any message is written.
		/// </summary>
		[Browsable(true)]
		public override bool LoggingEnabled
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return base.LoggingEnabled;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				base.LoggingEnabled = value;
			}
		}

		/// <summary>
		/// Flags tested by WriteLog. With the default System | Execution, a MarketData or
		/// Instruments message is dropped, while a System message is written.
		/// </summary>
		[Category("Logging")]
		[DefaultValue(LogType.System | LogType.Execution)]
		[DisplayName("Filter")]
		[TypeConverter(typeof(PatsApiConverter))]
		public LogType LogFilter
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return logFilter;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				logFilter = value;
			}
		}

        /// <summary>
        /// The getter returns null. The property exists only to give PatsApiEditor a place in the
        /// property grid from which it can show the session tables.
        /// </summary>
        [Editor(typeof(PatsApiEditor), typeof(UITypeEditor))]
        [Category("Session Data")]
        [Description("Click ellipse(...) to view available exchanges, contracts and trader accounts.")]
        public object SessionData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the dictionary's live value collection with no lock and no copy, so a caller
		/// enumerating it can see later loads or clears.
		/// </summary>
		internal ICollection<ExchangeStruct> Exchanges
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return exchanges.Values;
			}
		}

        /// <summary>
        /// Returns the live commodity values without copying, while HandleCommodityUpdate may
        /// change the dictionary at the same time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICollection<CommodityStruct> GetCommodities()
        {
            return commodities.Values;
        }

        /// <summary>
        /// Copies the values under the contracts lock, so OnSend and OnGetBrokerInfo can enumerate
        /// the copy while contract callbacks add or remove entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICollection<ContractStruct> GetContracts()
        {
            lock (contracts)
            {
                return new List<ContractStruct>(contracts.Values);
            }
        }

        /// <summary>
        /// Returns the live values without copying; the accounts change only during a load or when
        /// the session is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICollection<TraderAcctStruct> GetTraderAccounts()
        {
            return traderAccounts.Values;
        }

        /// <summary>
        /// Returns the live order type values without copying.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICollection<OrderTypeStruct> GetOrderTypes()
        {
            return orderTypes.Values;
        }

        /// <summary>
        /// OnInitExecutionProvider sets this to true. OnGetBrokerInfo reads it when deciding
        /// whether to keep a flat position.
        /// </summary>
        [DefaultValue(true)]
        [Category("Broker Info")]
        public bool SkipEmptyPositions
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return skipEmptyPositions;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				skipEmptyPositions = value;
			}
		}

		/// <summary>
		/// Overridden only so the bar factory appears in the property grid.
		/// </summary>
		[Browsable(true)]
		public override IBarFactory BarFactory
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return base.BarFactory;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				base.BarFactory = value;
			}
		}

		public override byte Id
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return 21;
			}
		}

		/// <summary>
		/// A resource string that GetContractKey also passes to the instrument as the provider
		/// name, so the instrument's exchange and symbol for this provider are found under it.
		/// </summary>
		public override string Name
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return ResourceLookup.Messages.GetString(10346);
			}
		}

		public override string Title
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return ResourceLookup.Messages.GetString(10366);
			}
		}

		public override string URL
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return ResourceLookup.Messages.GetString(10414);
			}
		}

        /// <summary>
        /// Creates the reference tables straight away but leaves the market data and order maps to
        /// their OnInit methods. Each callback field starts as null, so the first OnConnect
        /// registers every callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PATSAPI()
		{
			isInitialised = false;
			hostLinkStateHandler = null;
			priceLinkStateHandler = null;
			logonStatusHandler = null;
			forcedLogoutHandler = null;
			downloadCompleteHandler = null;
			tickerUpdateHandler = null;
			orderUpdateHandler = null;
			fillUpdateHandler = null;
			contractAddedHandler = null;
			contractDeletedHandler = null;
			commodityUpdateHandler = null;
			exchanges = new Dictionary<string, ExchangeStruct>();
			commodities = new Dictionary<SymbolKey, CommodityStruct>();
			contracts = new Dictionary<ContractKey, ContractStruct>();
			traderAccounts = new Dictionary<string, TraderAcctStruct>();
			orderTypes = new Dictionary<TaggedKey, OrderTypeStruct>();
			// Registers the instance with ProviderManager only after all the tables exist.
			ProviderManager.Add(this);
		}

		/// <summary>
		/// Sets the defaults for every setting. ClientPath points to the installation's temporary
		/// folder, and Env is 'D'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitSettings()
		{
			ClientPath = Framework.Installation.TempDir.FullName;
			Env = 'D';
			APIVersion = ResourceLookup.Messages.GetString(7960);
			ApplicVersion = string.Empty;
			InitReset = false;
			SuperTAS = false;
			HostAddressName = string.Empty;
			HostAddressPort = 0;
			PriceAddressName = string.Empty;
			PriceAddressPort = 0;
			DebuggingOption = 83;
			UserID = string.Empty;
			Password = string.Empty;
			NewPassword = string.Empty;
			Reset = false;
			Reports = false;
			TraderAccount = string.Empty;
		}

		/// <summary>
		/// ClientPath must exist whatever Env is. The address names and ports are errors and
		/// missing credentials are only warnings, and all of these are checked only when Env is not
		/// 'D'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnValidateSettings(ProviderSettingErrorList errors)
		{
			if (!Directory.Exists(ClientPath))
			{
				errors.AddError(ResourceLookup.Messages.GetString(7976), ClientPath);
			}
			if (Env != 'D')
			{
				if (string.IsNullOrWhiteSpace(HostAddressName))
				{
					errors.AddError(ResourceLookup.Messages.GetString(8042));
				}
				// Both ports are limited to the TCP range. For example, -1 or 70000 adds an error
				// that carries the value and both bounds.
				if (HostAddressPort < 0 || HostAddressPort > 65535)
				{
					errors.AddError(ResourceLookup.Messages.GetString(8098), HostAddressPort, 0, 65535);
				}
				if (string.IsNullOrWhiteSpace(PriceAddressName))
				{
					errors.AddError(ResourceLookup.Messages.GetString(8194));
				}
				if (PriceAddressPort < 0 || PriceAddressPort > 65535)
				{
					errors.AddError(ResourceLookup.Messages.GetString(8252), PriceAddressPort, 0, 65535);
				}
				if (string.IsNullOrWhiteSpace(UserID))
				{
					errors.AddWarning(ResourceLookup.Messages.GetString(8350));
				}
				if (string.IsNullOrWhiteSpace(Password))
				{
					errors.AddWarning(ResourceLookup.Messages.GetString(8388));
				}
			}
		}

        /// <summary>
        /// Writes a message only when logging is enabled and LogFilter contains the given flag. The
        /// AsyncLogWriter is created on the first message that passes both tests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteLog(LogType type, string format, params object[] args)
		{
			if (LoggingEnabled && LogFilter.HasFlag(type))
			{
				if (logWriter == null)
				{
					logWriter = new AsyncLogWriter();
				}
				logWriter.Write(type, format, args);
			}
		}

		/// <summary>
		/// Puts the filter back to System | Execution and drops the writer reference without
		/// stopping it; WriteLog will create a new one when needed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitLogging()
		{
			LogFilter = LogType.System | LogType.Execution;
			logWriter = null;
		}

		/// <summary>
		/// Answers a security definition request from the downloaded contract and commodity tables.
		/// It builds every matching definition first and raises the events afterwards, because each
		/// definition carries the final total count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(FIXSecurityDefinitionRequest request)
		{
			// FIX fields 55, 167 and 207 are optional. When one is absent, its filter stays null
			// and does not restrict the results.
			string symbol = request.ContainsField(55) ? request.Symbol : null;
			string requestedType = request.ContainsField(167) ? request.SecurityType : null;
			string requestedExchange = request.ContainsField(207) ? request.SecurityExchange : null;
			List<FIXSecurityDefinition> list = new List<FIXSecurityDefinition>();
			WriteLog(LogType.Instruments, ResourceLookup.Messages.GetString(8430));
			// Iterates a locked copy of the contracts, so contract callbacks on other threads
			// cannot change the collection during the loop.
			foreach (ContractStruct contract in GetContracts())
			{
				CommodityStruct commodity;
				// A contract whose exchange and contract name have no commodity entry is skipped,
				// because the symbol and currency come from the commodity.
				if (!commodities.TryGetValue(new SymbolKey(contract.ExchangeName, contract.ContractName), out commodity))
				{
					continue;
				}
				string contractName = commodity.ContractName;
				// Only contracts with exactly one leg are offered. Multi-leg contracts are
				// skipped, and the only leg read is ExternalID[0].
				if (contract.NumberOfLegs != 1)
				{
					continue;
				}
				LegStruct leg = contract.ExternalID[0];
				string securityType = null;
				// The leg's ContractType is compared with three resource strings. The first gives
				// one security type, the other two share a second type, and any other value makes
				// securityType null, so the contract is skipped.
				if (leg.ContractType == ResourceLookup.Messages.GetString(8500))
				{
					securityType = ResourceLookup.Messages.GetString(8518);
				}
				else if (leg.ContractType == ResourceLookup.Messages.GetString(8506) || leg.ContractType == ResourceLookup.Messages.GetString(8512))
				{
					securityType = ResourceLookup.Messages.GetString(8528);
				}
				if (securityType == null)
				{
					continue;
				}
				// The symbol filter is a case-insensitive prefix match on the commodity's contract
				// name. A request for "ab" matches "ABX" but not "XAB".
				if (symbol != null && !contractName.StartsWith(symbol, StringComparison.CurrentCultureIgnoreCase))
				{
					continue;
				}
				// The security type filter is an exact, case-sensitive comparison with the type
				// chosen above.
				if (requestedType != null && requestedType != securityType)
				{
					continue;
				}
				// The exchange filter is also a case-insensitive prefix match, applied to the
				// contract's exchange name.
				if (requestedExchange != null && !contract.ExchangeName.StartsWith(requestedExchange, StringComparison.CurrentCultureIgnoreCase))
				{
					continue;
				}
				FIXSecurityDefinition definition = new FIXSecurityDefinition();
				definition.SecurityReqID = request.SecurityReqID;
				// The response id formats the request id with the 1-based position in the list.
				// The third match of a request gets position 3.
				definition.SecurityResponseID = string.Format(ResourceLookup.Messages.GetString(8538), request.SecurityReqID, list.Count + 1);
				definition.SecurityResponseType = request.SecurityRequestType;
				definition.Symbol = contractName;
				definition.SecurityType = securityType;
				definition.SecurityExchange = contract.ExchangeName;
				definition.Currency = commodity.Currency;
				DateTime maturityDate;
				// MaturityDate is set only when ExpiryDate parses exactly with the resource format
				// in the invariant culture; otherwise it stays unset.
				if (DateTime.TryParseExact(contract.ExpiryDate, ResourceLookup.Messages.GetString(8556), CultureInfo.InvariantCulture, DateTimeStyles.None, out maturityDate))
				{
					definition.MaturityDate = maturityDate;
				}
				double strikePrice;
				// The strike is parsed with NumberStyles.Any in the invariant culture, and an
				// unparsable strike leaves StrikePrice unset.
				if (double.TryParse(leg.StrikePrice, NumberStyles.Any, CultureInfo.InvariantCulture, out strikePrice))
				{
					definition.StrikePrice = strikePrice;
				}
				// PutOrCall is set to 1 or 0 by the two option-type comparisons. The third
				// contract type leaves it unset.
				if (leg.ContractType == ResourceLookup.Messages.GetString(8512))
				{
					definition.PutOrCall = 1;
				}
				else if (leg.ContractType == ResourceLookup.Messages.GetString(8506))
				{
					definition.PutOrCall = 0;
				}
				// SecurityID joins the contract name and date through a resource pattern, so it
				// identifies a single dated contract.
				definition.SecurityID = string.Format(ResourceLookup.Messages.GetString(8576), contract.ContractName, contract.ContractDate);
				list.Add(definition);
			}
			WriteLog(LogType.Instruments, ResourceLookup.Messages.GetString(8594), list.Count);
			// Events are raised only after the list is complete, so TotNoRelatedSym equals the
			// number of matches. A request with no matches raises no event.
			foreach (FIXSecurityDefinition definition in list)
			{
				definition.TotNoRelatedSym = list.Count;
				OnSecurityDefinition(definition);
			}
		}

		/// <summary>
		/// Creates the record map and its lock. This must run before OnSend for market data and
		/// before any ticker callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitMarketDataProvider()
		{
			marketDataRecords = new Dictionary<ContractKey, MarketDataRecord>();
			marketDataLock = new object();
		}

		/// <summary>
		/// Only the first MDEntryType is read. '2' marks trade interest, and '0' or '1' mark quote
		/// interest only when MarketDepth is 1. SubscriptionRequestType '1' subscribes, '2'
		/// unsubscribes, and any other value does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(FIXMarketDataRequest request)
		{
			bool quotes = false;
			bool trades = false;
			if (request.NoMDEntryTypes > 0)
			{
				FIXMDEntryTypesGroup entryTypesGroup = request.GetMDEntryTypesGroup(0);
				switch (entryTypesGroup.MDEntryType)
				{
					case '2':
						trades = true;
						break;
					case '0':
					case '1':
						if (request.MarketDepth == 1)
						{
							quotes = true;
						}
						break;
				}
			}
			for (int i = 0; i < request.NoRelatedSym; i++)
			{
				FIXRelatedSymGroup relatedSymGroup = request.GetRelatedSymGroup(i);
				// Each symbol is resolved to an Instrument and then to a ContractKey built from
				// the instrument's exchange and symbol for this provider.
				Instrument instrument = InstrumentManager.Instruments[relatedSymGroup.Symbol];
				ContractKey key = GetContractKey(instrument);
				switch (request.SubscriptionRequestType)
				{
					case '1':
					{
						MarketDataRecord record;
						bool isNew;
						// The record is found or created under the lock. Its flags are then set
						// outside the lock, and HandleTickerUpdate reads them when prices arrive.
						lock (marketDataLock)
						{
							if (marketDataRecords.TryGetValue(key, out record))
							{
								isNew = false;
							}
							else
							{
								record = new MarketDataRecord(instrument);
								marketDataRecords.Add(key, record);
								isNew = true;
							}
						}
						if (quotes)
						{
							record.Quotes = true;
						}
						if (trades)
						{
							record.Trades = true;
						}
						// An existing record only gains the requested flags. SubscribePrice is
						// called only for a newly created record, so a second request for quotes
						// on a contract already streaming trades sends nothing to PATS.
						if (!isNew)
						{
							continue;
						}
						WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8672), key);
						// The contract code from the key is passed as the exchange argument. A
						// result of 0 means success; any other value is an error code for
						// ReportError.
						int result = PatsApi.SubscribePrice(key.GetContractCode(), key.ContractName, key.ContractDate);
						if (result == 0)
						{
							WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8736));
							continue;
						}
						// On failure the new record is removed, so a later request creates it
						// again and retries the subscription.
						lock (marketDataLock)
						{
							marketDataRecords.Remove(key);
						}
						WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8750), result);
						ReportError(result);
						break;
					}
					// Unsubscribing clears only the requested flags. PATS is asked to unsubscribe
					// only when neither quotes nor trades are still wanted.
					case '2':
					{
						MarketDataRecord record;
						bool found;
						lock (marketDataLock)
						{
							found = marketDataRecords.TryGetValue(key, out record);
						}
						if (!found)
						{
							continue;
						}
						if (quotes)
						{
							record.Quotes = false;
						}
						if (trades)
						{
							record.Trades = false;
						}
						// For example, a record with both flags set that receives a trades-only
						// unsubscribe keeps Quotes true and is left subscribed, with no native
						// call.
						if (record.Quotes || record.Trades)
						{
							continue;
						}
						WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8828), key);
						int result = PatsApi.UnsubscribePrice(key.GetContractCode(), key.ContractName, key.ContractDate);
						// The record is removed only when UnsubscribePrice succeeds. After a
						// failure it stays with both flags false, so later ticker updates still
						// find it but raise nothing.
						if (result == 0)
						{
							lock (marketDataLock)
							{
								marketDataRecords.Remove(key);
							}
							WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8736));
						}
						else
						{
							WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(8894), result);
							ReportError(result);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sets SkipEmptyPositions to true and creates the order maps and orderLock. This must run
		/// before any order is sent or registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitExecutionProvider()
		{
			SkipEmptyPositions = true;
			heldOrders = new Dictionary<string, OrderTracker>();
			queuedOrders = new Dictionary<string, OrderTracker>();
			sentOrders = new Dictionary<string, OrderTracker>();
			orderIdByClOrdId = new Dictionary<string, string>();
			orderLock = new object();
		}

		/// <summary>
		/// Converts a NewOrderSingle into a NewOrderStruct and passes it to AddOrder. Unsupported
		/// order types, sides or position effects are rejected at once with a Rejected execution
		/// report, and nothing is sent to PATS for them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(NewOrderSingle order)
		{
			NewOrderStruct newOrder;
			newOrder = default(NewOrderStruct);
			// FIX field 1 is the account. When it is absent, the default TraderAccount is used and
			// also written back onto the order, so later amends and reports see the same account.
			if (order.ContainsField(1))
			{
				newOrder.TraderAccount = ((FIXNewOrderSingle)order).Account;
			}
			else
			{
				newOrder.TraderAccount = TraderAccount;
				((FIXNewOrderSingle)order).Account = TraderAccount;
			}
			Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle)order).Symbol];
			ContractKey key = GetContractKey(instrument);
			// The contract code from the key goes into ExchangeName, matching the code used when
			// subscribing prices.
			newOrder.ExchangeName = key.GetContractCode();
			newOrder.ContractName = key.ContractName;
			newOrder.ContractDate = key.ContractDate;
			// FindOrderType returns null for order types other than Market, Limit, Stop and
			// StopLimit, or when this exchange offers none of the candidate ids. The order is then
			// rejected.
			string orderTypeId = FindOrderType(key.GetContractCode(), order.OrdType);
			if (orderTypeId == null)
			{
				RejectOrder(order, string.Format(ResourceLookup.Messages.GetString(8976), key.GetContractCode(), order.OrdType));
				return;
			}
			newOrder.OrderType = orderTypeId;
			// SellShort is sent as an ordinary sell ('S'). Any other side is rejected.
			switch (order.Side)
			{
				case Side.Buy:
					newOrder.BuyOrSell = 'B';
					break;
				case Side.Sell:
				case Side.SellShort:
					newOrder.BuyOrSell = 'S';
					break;
				default:
					RejectOrder(order, string.Format(ResourceLookup.Messages.GetString(9050), order.Side));
					return;
			}
			// A Market order leaves both prices unset. StopLimit sends StopPx in Price and the
			// limit price in Price2, and every price is formatted in the invariant culture.
			switch (order.OrdType)
			{
				case OrdType.Limit:
					newOrder.Price = ((FIXNewOrderSingle)order).Price.ToString(CultureInfo.InvariantCulture);
					break;
				case OrdType.Stop:
					newOrder.Price = ((FIXNewOrderSingle)order).StopPx.ToString(CultureInfo.InvariantCulture);
					break;
				case OrdType.StopLimit:
					newOrder.Price = ((FIXNewOrderSingle)order).StopPx.ToString(CultureInfo.InvariantCulture);
					newOrder.Price2 = ((FIXNewOrderSingle)order).Price.ToString(CultureInfo.InvariantCulture);
					break;
			}
			// The quantity is cast to int, which truncates toward zero, so 2.9 lots becomes 2.
			newOrder.Lots = (int)((FIXNewOrderSingle)order).OrderQty;
			// Default is treated like Open. Any value other than Open, Close or Default gives null
			// and rejects the order.
			char? openOrClose = GetOpenOrClose(order.PositionEffect);
			if (!openOrClose.HasValue)
			{
				RejectOrder(order, string.Format(ResourceLookup.Messages.GetString(9110), order.PositionEffect));
				return;
			}
			newOrder.OpenOrClose = openOrClose.Value;
			StringBuilder orderIdBuilder = new StringBuilder();
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9178), Environment.NewLine, StructFormatter.FormatNewOrder(newOrder));
			// AddOrder and the storing of the tracker happen under orderLock. An order-update
			// callback on another thread therefore waits on the lock and finds the tracker once it
			// is stored.
			lock (orderLock)
			{
				int result = PatsApi.AddOrder(ref newOrder, orderIdBuilder);
				if (result != 0)
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9224), result);
					// The native error text for the result code becomes the reject reason.
					RejectOrder(order, Marshal.PtrToStringAnsi(PatsApi.GetErrorMessage(result)));
					return;
				}
				string orderId = orderIdBuilder.ToString();
				// An order id that starts with a resource prefix goes into heldOrders; any other
				// id goes into queuedOrders. Later order updates move the tracker on from there.
				if (orderId.StartsWith(ResourceLookup.Messages.GetString(9290)))
				{
					heldOrders.Add(orderId, new OrderTracker(order));
				}
				else
				{
					queuedOrders.Add(orderId, new OrderTracker(order));
				}
			}
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// Finds the order by its original ClOrdID, marks the cancel as pending on its tracker and
		/// calls CancelOrder. A successful call raises no report here; the pending-cancel and
		/// cancelled reports come from later order updates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(OrderCancelRequest request)
		{
			string orderId;
			bool found;
			bool alreadyPending = false;
			lock (orderLock)
			{
				found = orderIdByClOrdId.TryGetValue(((FIXOrderCancelRequest)request).OrigClOrdID, out orderId);
				if (found)
				{
					// The indexer assumes every id in orderIdByClOrdId also has an entry in
					// sentOrders; the two maps are updated together under orderLock.
					OrderTracker tracker = sentOrders[orderId];
					if (tracker.GetCancelRequest() == null)
					{
						tracker.SetCancelRequest(request);
					}
					else
					{
						alreadyPending = true;
					}
				}
				// Held orders have no entry in orderIdByClOrdId, so they are found by comparing
				// each tracker's ClOrdID with OrigClOrdID.
				foreach (KeyValuePair<string, OrderTracker> entry in heldOrders)
				{
					OrderTracker tracker = entry.Value;
					if (tracker.GetClOrdId() == ((FIXOrderCancelRequest)request).OrigClOrdID)
					{
						found = true;
						if (tracker.GetCancelRequest() == null)
						{
							orderId = entry.Key;
							tracker.SetCancelRequest(request);
							break;
						}
						alreadyPending = true;
						break;
					}
				}
			}
			if (found)
			{
				// A second cancel while one is still pending is rejected with
				// OrderAlreadyInPendingStatus and is not sent.
				if (alreadyPending)
				{
					Reject(request, CxlRejReason.OrderAlreadyInPendingStatus, ResourceLookup.Messages.GetString(9296));
					return;
				}
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9330), ((FIXOrderCancelRequest)request).OrigClOrdID, orderId);
				// CancelOrder runs outside the lock with the id found above.
				int result = PatsApi.CancelOrder(orderId);
				if (result != 0)
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9424), result);
					// A refused cancel is no longer pending, so a later cancel may be sent.
					lock (orderLock)
					{
						OrderTracker tracker;
						if (sentOrders.TryGetValue(orderId, out tracker) || heldOrders.TryGetValue(orderId, out tracker))
							tracker.SetCancelRequest(null);
					}
					Reject(request, CxlRejReason.BrokerOption, Marshal.PtrToStringAnsi(PatsApi.GetErrorMessage(result)));
				}
			}
			else
			{
				// When no sent or held order has this ClOrdID, the cancel is rejected as
				// UnknownOrder.
				Reject(request, CxlRejReason.UnknownOrder, ResourceLookup.Messages.GetString(9498), ((FIXOrderCancelRequest)request).OrigClOrdID);
			}
		}

		/// <summary>
		/// Looks up the order as a cancel does, but scans held orders only when the ClOrdID map has
		/// no entry. It then builds an AmendOrderStruct from the original order's settings and the
		/// request's new prices and quantity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(OrderCancelReplaceRequest request)
		{
			OrderTracker tracker = null;
			bool found;
			bool alreadyPending = false;
			string orderId;
			lock (orderLock)
			{
				found = orderIdByClOrdId.TryGetValue(((FIXOrderCancelReplaceRequest)request).OrigClOrdID, out orderId);
				if (found)
				{
					tracker = sentOrders[orderId];
					if (tracker.GetReplaceRequest() == null)
					{
						tracker.SetReplaceRequest(request);
					}
					else
					{
						alreadyPending = true;
					}
				}
				else
				{
					foreach (KeyValuePair<string, OrderTracker> entry in heldOrders)
					{
						tracker = entry.Value;
						if (tracker.GetClOrdId() == ((FIXOrderCancelReplaceRequest)request).OrigClOrdID)
						{
							found = true;
							if (tracker.GetReplaceRequest() == null)
							{
								orderId = entry.Key;
								tracker.SetReplaceRequest(request);
								break;
							}
							alreadyPending = true;
							break;
						}
					}
				}
			}

            if (found)
			{
				if (alreadyPending)
				{
					Reject(request, CxlRejReason.OrderAlreadyInPendingStatus, ResourceLookup.Messages.GetString(9296));
					return;
				}
				AmendOrderStruct amendOrder;
				amendOrder = default(AmendOrderStruct);
				// The instrument and the order type come from the tracker's original order, not
				// from the replace request, so a replace cannot change either of them.
				Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle)tracker.GetOrder()).Symbol];
				ContractKey key = GetContractKey(instrument);
				// Which request prices are read depends on the original OrdType. For StopLimit,
				// StopPx goes into Price and the limit price into Price2, as for new orders.
				switch (tracker.GetOrder().OrdType)
				{
					case OrdType.Limit:
						amendOrder.Price = ((FIXOrderCancelReplaceRequest)request).Price.ToString(CultureInfo.InvariantCulture);
						break;
					case OrdType.Stop:
						amendOrder.Price = ((FIXOrderCancelReplaceRequest)request).StopPx.ToString(CultureInfo.InvariantCulture);
						break;
					case OrdType.StopLimit:
						amendOrder.Price = ((FIXOrderCancelReplaceRequest)request).StopPx.ToString(CultureInfo.InvariantCulture);
						amendOrder.Price2 = ((FIXOrderCancelReplaceRequest)request).Price.ToString(CultureInfo.InvariantCulture);
						break;
				}
				// The new quantity is truncated to int, in the same way as for new orders.
				amendOrder.Lots = (int)((FIXOrderCancelReplaceRequest)request).OrderQty;
				// The amend carries the order's own account, or the default TraderAccount when the
				// order has none.
				if (string.IsNullOrEmpty(((FIXNewOrderSingle)tracker.GetOrder()).Account))
				{
					amendOrder.Trader = TraderAccount;
				}
				else
				{
					amendOrder.Trader = ((FIXNewOrderSingle)tracker.GetOrder()).Account;
				}
				// Unlike a new order, an unmapped position effect does not reject the amend;
				// OpenOrClose is simply left at its default.
				char? openOrClose = GetOpenOrClose(tracker.GetOrder().PositionEffect);
				if (openOrClose.HasValue)
				{
					amendOrder.OpenOrClose = openOrClose.Value;
				}
				// FindOrderType can return null here; the amend is still sent, with AmendOrderType
				// left null.
				amendOrder.AmendOrderType = FindOrderType(key.GetContractCode(), tracker.GetOrder().OrdType);
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9566), ((FIXOrderCancelReplaceRequest)request).OrigClOrdID, tracker.GetOrigClOrdId(), Environment.NewLine, StructFormatter.FormatAmendOrder(amendOrder));
				// On failure the pending replace is cleared under the lock, so a later replace for
				// the same order can be sent. On success the Replaced report waits for an order
				// update with status 3.
				int result = PatsApi.AmendOrder(orderId, ref amendOrder);
				if (result != 0)
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9668), result);
					lock (orderLock)
					{
						tracker.SetReplaceRequest(null);
					}
					Reject(request, CxlRejReason.BrokerOption, Marshal.PtrToStringAnsi(PatsApi.GetErrorMessage(result)));
				}
				else
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(8736));
				}
			}
			else
			{
				Reject(request, CxlRejReason.UnknownOrder, ResourceLookup.Messages.GetString(9498), ((FIXOrderCancelReplaceRequest)request).OrigClOrdID);
			}
		}

		/// <summary>
		/// For each downloaded trader account it adds a BrokerAccount, reads the remaining buying
		/// power and then asks PATS for the position in every single-leg contract. A failing call
		/// is reported, and the loop carries on with the next account or contract.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnGetBrokerInfo(BrokerInfo brokerInfo)
		{
			foreach (string account in traderAccounts.Keys)
			{
				BrokerAccount brokerAccount = new BrokerAccount(account);
				brokerInfo.Accounts.Add(brokerAccount);
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9738), account);
				StringBuilder buyingPowerBuilder = new StringBuilder();
				// The first three arguments are empty strings and only the account is given. If
				// the returned text fails to parse, BuyingPower keeps its default.
				int result = PatsApi.GetBuyingPowerRemaining(string.Empty, string.Empty, string.Empty, account, buyingPowerBuilder);
				if (result == 0)
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(8736));
					double buyingPower;
					if (double.TryParse(buyingPowerBuilder.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out buyingPower))
					{
						brokerAccount.BuyingPower = buyingPower;
					}
				}
				else
				{
					WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9804), result);
					ReportError(result);
				}
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9886), account);
				foreach (ContractStruct contract in GetContracts())
				{
					if (contract.NumberOfLegs == 1)
					{
						PositionStruct position;
						position = default(PositionStruct);
						result = PatsApi.GetContractPosition(contract.ExchangeName, contract.ContractName, contract.ContractDate, account, ref position);
						if (result == 0)
						{
							// A position is kept only when something was bought or sold and either
							// the net is non-zero or SkipEmptyPositions is off. With Buy 3 and
							// Sell 3 it is dropped while the setting is true, and Buy 0 with Sell
							// 0 is always dropped.
							if ((position.Buy > 0 || position.Sell > 0) && (position.Buy != position.Sell || !SkipEmptyPositions))
							{
								BrokerPosition brokerPosition = new BrokerPosition();
								brokerAccount.AddPosition(brokerPosition);
								// The symbol joins contract name and date through a resource
								// pattern, and the exchange name is copied as it is.
								brokerPosition.Symbol = string.Format(ResourceLookup.Messages.GetString(9956), contract.ContractName, contract.ContractDate);
								brokerPosition.SecurityExchange = contract.ExchangeName;
								brokerPosition.LongQty = (double)position.Buy;
								brokerPosition.ShortQty = (double)position.Sell;
								// The net quantity is long minus short; for example, Buy 5 and
								// Sell 2 gives 3.
								brokerPosition.Qty = (double)(position.Buy - position.Sell);
								// Profit is attached as a custom field under a resource name
								// rather than as a standard position field.
								brokerPosition.AddCustomField(ResourceLookup.Messages.GetString(9974), position.Profit);
							}
						}
						else
						{
							WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(9990), result);
							ReportError(result);
						}
					}
				}
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(8736));
			}
		}

		/// <summary>
		/// Adopts an order that the framework already knows, using its PATS id from FIX field 37,
		/// straight into sentOrders and the ClOrdID map. An empty id, an id already tracked or a
		/// ClOrdID already mapped raises an error, and an unknown instrument leaves the order
		/// untracked without an error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRegisterOrder(NewOrderSingle order)
		{
			string orderId = ((FIXGroup)order).GetStringValue(37);
			if (string.IsNullOrEmpty(orderId))
			{
				OnError(ResourceLookup.Messages.GetString(10074));
				return;
			}
			if (sentOrders.ContainsKey(orderId))
			{
				OnError(ResourceLookup.Messages.GetString(10178), orderId);
				return;
			}
			if (orderIdByClOrdId.ContainsKey(((FIXNewOrderSingle)order).ClOrdID))
			{
				OnError(ResourceLookup.Messages.GetString(10262), ((FIXNewOrderSingle)order).ClOrdID);
				return;
			}
			Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle)order).Symbol];
			if (instrument != null)
			{
				sentOrders.Add(orderId, new OrderTracker(order));
				orderIdByClOrdId.Add(((FIXNewOrderSingle)order).ClOrdID, orderId);
			}
		}

		/// <summary>
		/// Runs the native setup steps in a fixed order: client path, Initialise, SuperTAS, host
		/// address, price address, callback registrations, Enable and Ready. Any failure reports
		/// the error, sets the status to Disconnected and returns. Success leaves the status at
		/// Connecting until the price link callback sets Connected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnConnect()
		{
			// A connect is ignored unless the provider is currently Disconnected.
			if (base.Status != ProviderStatus.Disconnected)
			{
                return;
            }
            SetStatus(ProviderStatus.Connecting);
			int result = 0;
			if (ClientPath != null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(10468));
				PatsApi.SetClientPath(string.Format(ResourceLookup.Messages.GetString(10516), ClientPath));
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			// Initialise is skipped once it has succeeded, so a connect after a failure in a later
			// step does not initialise the library twice.
			if (!isInitialised)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(10528));
				string applicId = string.IsNullOrWhiteSpace(UserApplicID) ? ResourceLookup.Messages.GetString(10570) : UserApplicID.Trim();
				string license = string.IsNullOrWhiteSpace(UserLicense) ? ResourceLookup.Messages.GetString(10594) : UserLicense.Trim();
				result = PatsApi.Initialise(Env, APIVersion, applicId, ApplicVersion, license, InitReset);
				if (result != 0)
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(10618), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				isInitialised = true;
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			// The SuperTAS flag is sent only when it is on, and it is always sent as the yes
			// character.
			if (SuperTAS)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(10692));
				result = PatsApi.SetSuperTas(FlagFormatter.ToYesNoChar(SuperTAS));
				if (result != 0)
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(10734), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(10808));
			result = PatsApi.SetHostAddress(HostAddressName, HostAddressPort.ToString());
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(10858), result);
				ReportError(result);
				SetStatus(ProviderStatus.Disconnected);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(10940));
			result = PatsApi.SetPriceAddress(PriceAddressName, PriceAddressPort.ToString());
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(10992), result);
				ReportError(result);
				SetStatus(ProviderStatus.Disconnected);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			// Each callback is registered only while its field is null. On failure the field is
			// cleared and OnConnect stops, so registrations that already succeeded stay in place
			// and the next connect retries only the rest.
			if (hostLinkStateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(11076));
				hostLinkStateHandler = new LinkStateHandler(HandleHostLinkState);
				result = PatsApi.RegisterLinkStateCallback(1, hostLinkStateHandler);
				if (result != 0)
				{
					hostLinkStateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(11154), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (priceLinkStateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(11264));
				priceLinkStateHandler = new LinkStateHandler(HandlePriceLinkState);
				result = PatsApi.RegisterLinkStateCallback(2, priceLinkStateHandler);
				if (result != 0)
				{
					priceLinkStateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(11344), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (logonStatusHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(11456));
				logonStatusHandler = new SimpleCallback(HandleLogonStatus);
				result = PatsApi.RegisterCallback(3, logonStatusHandler);
				if (result != 0)
				{
					logonStatusHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(11530), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (forcedLogoutHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(11636));
				forcedLogoutHandler = new SimpleCallback(HandleForcedLogout);
				result = PatsApi.RegisterCallback(6, forcedLogoutHandler);
				if (result != 0)
				{
					forcedLogoutHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(11712), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (downloadCompleteHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(11820));
				downloadCompleteHandler = new SimpleCallback(HandleDownloadComplete);
				result = PatsApi.RegisterCallback(7, downloadCompleteHandler);
				if (result != 0)
				{
					downloadCompleteHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(11900), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			// The ticker callback needs marketDataRecords, which OnInitMarketDataProvider creates,
			// because HandleTickerUpdate locks marketDataLock.
			if (tickerUpdateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12012));
				tickerUpdateHandler = new TickerUpdateHandler(HandleTickerUpdate);
				result = PatsApi.RegisterTickerCallback(17, tickerUpdateHandler);
				if (result != 0)
				{
					tickerUpdateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12076), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			// The order and fill callbacks need the maps and lock that OnInitExecutionProvider
			// creates.
			if (orderUpdateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12172));
				orderUpdateHandler = new OrderUpdateHandler(HandleOrderUpdate);
				result = PatsApi.RegisterOrderCallback(5, orderUpdateHandler);
				if (result != 0)
				{
					orderUpdateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12234), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (fillUpdateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12328));
				fillUpdateHandler = new FillUpdateHandler(HandleFillUpdate);
				result = PatsApi.RegisterFillCallback(9, fillUpdateHandler);
				if (result != 0)
				{
					fillUpdateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12388), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (contractAddedHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12480));
				contractAddedHandler = new ContractUpdateHandler(HandleContractAdded);
				result = PatsApi.RegisterContractCallback(11, contractAddedHandler);
				if (result != 0)
				{
					contractAddedHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12558), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (contractDeletedHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12668));
				contractDeletedHandler = new ContractUpdateHandler(HandleContractDeleted);
				result = PatsApi.RegisterContractCallback(12, contractDeletedHandler);
				if (result != 0)
				{
					contractDeletedHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12750), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			if (commodityUpdateHandler == null)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(12864));
				commodityUpdateHandler = new CommodityUpdateHandler(HandleCommodityUpdate);
				result = PatsApi.RegisterCommodityCallback(32, commodityUpdateHandler);
				if (result != 0)
				{
					commodityUpdateHandler = null;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(12946), result);
					ReportError(result);
					SetStatus(ProviderStatus.Disconnected);
					return;
				}
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13060));
			// Enable's return value is not checked. Only Ready's result decides whether the
			// connect fails here.
			PatsApi.Enable(DebuggingOption);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13120));
			result = PatsApi.Ready();
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(13154), result);
				ReportError(result);
				SetStatus(ProviderStatus.Disconnected);
			}
			else
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
		}

		/// <summary>
		/// Logs off and, only when LogOff succeeds, stops the log writer, clears the session and
		/// sets Disconnected. After a failed LogOff the status stays Disconnecting and all tables
		/// are kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDisconnect()
		{
			if (base.Status == ProviderStatus.Disconnecting || base.Status == ProviderStatus.Disconnected)
			{
				return;
			}
			SetStatus(ProviderStatus.Disconnecting);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13220));
			int result = PatsApi.LogOff();
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(13252), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			if (logWriter != null)
			{
				logWriter.Stop();
				logWriter = null;
			}
			ClearSessionData();
			SetStatus(ProviderStatus.Disconnected);
		}

		/// <summary>
		/// When the host link reports NewState 3, it waits five seconds on the callback thread and
		/// then logs on with the stored credentials. Every other state is only logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleHostLinkState(ref LinkStateStruct linkState)
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13316), Environment.NewLine, StructFormatter.FormatLinkState(linkState));
			if (linkState.NewState != 3)
			{
                return;
            }
            WriteLog(LogType.System, ResourceLookup.Messages.GetString(13376));
            // This blocks the callback's thread for the full five seconds before LogOn is called.
            Thread.Sleep(TimeSpan.FromSeconds(5.0));
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13456));
			LogonStruct logon;
			logon = default(LogonStruct);
			logon.UserID = UserID;
			logon.Password = Password;
			logon.NewPassword = NewPassword;
			logon.Reset = FlagFormatter.ToYesNoChar(Reset);
			logon.Reports = FlagFormatter.ToYesNoChar(Reports);
			int result = PatsApi.LogOn(ref logon);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(13486), result);
				ReportError(result);
			}
			else
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
			}
		}

		/// <summary>
		/// The price link alone drives the connection status: NewState 3 sets Connected and 4 sets
		/// Disconnected, and other states are only logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandlePriceLinkState(ref LinkStateStruct linkState)
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13548), Environment.NewLine, StructFormatter.FormatLinkState(linkState));
			switch (linkState.NewState)
			{
				case 3:
					SetStatus(ProviderStatus.Connected);
					break;
				case 4:
					SetStatus(ProviderStatus.Disconnected);
					break;
			}
		}

		/// <summary>
		/// Reads the logon status from PATS. Status 1 only fills an empty TraderAccount with the
		/// default account; any other status raises an error carrying the status and the reason
		/// text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleLogonStatus()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13610));
			LogonStatusStruct logonStatus;
			logonStatus = default(LogonStatusStruct);
			int result = PatsApi.GetLogonStatus(ref logonStatus);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(13680), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13782), Environment.NewLine, StructFormatter.FormatLogonStatus(logonStatus));
			if (logonStatus.Status == 1)
			{
				if (string.IsNullOrEmpty(TraderAccount))
				{
					TraderAccount = logonStatus.DefaultTraderAccount;
				}
			}
			else
			{
				OnError(-1, logonStatus.Status, logonStatus.Reason);
			}
		}

		/// <summary>
		/// A forced logout is only logged; the provider status is left unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleForcedLogout()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13826));
		}

		/// <summary>
		/// Fills the reference tables in a fixed order. Each loader adds to what is already present
		/// and skips duplicate keys, so a second download without a disconnect in between keeps the
		/// earlier entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleDownloadComplete()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(13860));
			LoadExchanges();
			LoadCommodities();
			LoadContracts();
			LoadTraderAccounts();
			LoadOrderTypes();
		}

		/// <summary>
		/// Turns a ticker update for a subscribed contract into a Trade and a Quote, each stamped
		/// with Clock.Now. An update for a contract with no record raises an error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleTickerUpdate(ref TickerUpdStruct update)
		{
			ContractKey key = new ContractKey(update.ExchangeName, update.ContractName, update.ContractDate);
			WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(13896), Environment.NewLine, StructFormatter.FormatTickerUpdate(update));
			MarketDataRecord record;
			bool found;
			lock (marketDataLock)
			{
				found = marketDataRecords.TryGetValue(key, out record);
			}
			if (!found)
			{
				WriteLog(LogType.MarketData, ResourceLookup.Messages.GetString(13930), key);
				OnError(ResourceLookup.Messages.GetString(13996), key);
				return;
			}
			// A trade is raised only when the update flags its last price, trades are wanted and
			// LastVolume is non-zero. LastPrice is parsed in the invariant culture.
			if (update.Last == 'Y' && record.Trades && update.LastVolume != 0)
			{
				Trade trade = new Trade(Clock.Now, double.Parse(update.LastPrice, CultureInfo.InvariantCulture), update.LastVolume);
				OnNewTrade(record.Instrument, trade);
			}
			if (update.Bid != 'Y' && update.Offer != 'Y')
			{
                return;
            }
            // A quote needs quote interest and non-zero volume on both sides. For example, a new
            // bid arriving while the offer volume is 0 raises no quote.
            if (!record.Quotes || update.BidVolume == 0 || update.OfferVolume == 0)
            {
                return;
            }
            Quote quote = new Quote(Clock.Now, double.Parse(update.BidPrice, CultureInfo.InvariantCulture), update.BidVolume, double.Parse(update.OfferPrice, CultureInfo.InvariantCulture), update.OfferVolume);
            OnNewQuote(record.Instrument, quote);
        }

        /// <summary>
        /// Fetches the full order detail for the updated id and sequence number, then switches on
        /// its Status to move trackers between maps or to raise execution reports. A failed fetch
        /// is only logged, and statuses not listed below are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleOrderUpdate(ref OrderUpdStruct update)
		{
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14040), Environment.NewLine, StructFormatter.FormatOrderUpdate(update));
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14072));
			OrderDetailStruct orderDetail;
			orderDetail = default(OrderDetailStruct);
			int result = PatsApi.GetOrderById(update.OrderID, ref orderDetail, update.OFSeqNumber);
			if (result != 0)
			{
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14124), result);
				return;
			}
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14208), Environment.NewLine, StructFormatter.FormatOrderDetail(orderDetail));
			switch (orderDetail.Status)
			{
				// Status 14 removes a held order and reports it cancelled. Orders in the other
				// maps are ignored here.
				case 14:
				{
					OrderTracker tracker;
					bool found;
					lock (orderLock)
					{
						found = heldOrders.TryGetValue(update.OrderID, out tracker);
						if (found)
						{
							heldOrders.Remove(update.OrderID);
						}
					}
					if (found)
					{
						ReportCancelled(tracker);
					}
					break;
				}
				// Status 1 moves a tracker from heldOrders, found by OldOrderID, into queuedOrders
				// under the new OrderID.
				case 1:
				{
					lock (orderLock)
					{
						OrderTracker tracker;
						if (heldOrders.TryGetValue(update.OldOrderID, out tracker))
						{
							heldOrders.Remove(update.OldOrderID);
							queuedOrders.Add(update.OrderID, tracker);
						}
					}
					break;
				}
				// Status 2 moves a tracker from queuedOrders into sentOrders under the new id,
				// maps its ClOrdID to that id and stores the id as OrigClOrdId, which
				// CreateExecutionReport sends as OrderID.
				case 2:
				{
					lock (orderLock)
					{
						OrderTracker tracker;
						if (queuedOrders.TryGetValue(update.OldOrderID, out tracker))
						{
							queuedOrders.Remove(update.OldOrderID);
							sentOrders.Add(update.OrderID, tracker);
							orderIdByClOrdId.Add(tracker.GetClOrdId(), update.OrderID);
							tracker.SetOrigClOrdId(update.OrderID);
						}
					}
					break;
				}
				// Status 3 with a pending replace confirms it: the ClOrdID map is re-keyed to the
				// replacement ClOrdID, the quantity updated and LeavesQty recomputed. For example,
				// a new quantity of 10 with 4 already filled leaves 6. Without a pending replace,
				// status 3 reports New.
				case 3:
				{
					OrderCancelReplaceRequest lastReplaceRequest = null;
					bool replaceApplied = false;
					bool found;
					OrderTracker tracker;
					lock (orderLock)
					{
						found = sentOrders.TryGetValue(update.OrderID, out tracker);
						if (found && tracker.GetReplaceRequest() != null)
						{
							orderIdByClOrdId.Remove(tracker.GetClOrdId());
							tracker.SetClOrdId(((FIXOrderCancelReplaceRequest)tracker.GetReplaceRequest()).ClOrdID);
							orderIdByClOrdId.Add(tracker.GetClOrdId(), tracker.GetOrigClOrdId());
							tracker.SetOrderQty((int)((FIXOrderCancelReplaceRequest)tracker.GetReplaceRequest()).OrderQty);
							tracker.SetLeavesQty(tracker.GetOrderQty() - tracker.GetCumQty());
							lastReplaceRequest = tracker.GetReplaceRequest();
							replaceApplied = true;
							tracker.SetReplaceRequest(null);
						}
					}
					if (found)
					{
						if (replaceApplied)
						{
							ReportReplaced(tracker, lastReplaceRequest);
						}
						else
						{
							ReportExecution(tracker, ExecType.New, OrdStatus.New, orderDetail.NonExecReason);
						}
					}
					break;
				}
				// Status 4 with no pending request rejects the order and removes it. When a cancel
				// or replace is pending, only that request is rejected and the order stays live.
				case 4:
				{
					OrderCancelRequest rejectedCancelRequest = null;
					OrderCancelReplaceRequest rejectedReplaceRequest = null;
					OrderTracker tracker;
					bool found;
					lock (orderLock)
					{
						found = sentOrders.TryGetValue(update.OrderID, out tracker);
						if (found)
						{
							if (tracker.GetCancelRequest() == null && tracker.GetReplaceRequest() == null)
							{
								sentOrders.Remove(update.OrderID);
								orderIdByClOrdId.Remove(tracker.GetClOrdId());
							}
							else
							{
								if (tracker.GetCancelRequest() != null)
								{
									rejectedCancelRequest = tracker.GetCancelRequest();
									tracker.SetCancelRequest(null);
								}
								if (tracker.GetReplaceRequest() != null)
								{
									rejectedReplaceRequest = tracker.GetReplaceRequest();
									tracker.SetReplaceRequest(null);
								}
							}
						}
					}
					if (found)
					{
						if (rejectedCancelRequest != null || rejectedReplaceRequest != null)
						{
							if (rejectedCancelRequest != null)
							{
								Reject(rejectedCancelRequest, CxlRejReason.BrokerOption, orderDetail.NonExecReason);
							}
							if (rejectedReplaceRequest != null)
							{
								Reject(rejectedReplaceRequest, CxlRejReason.BrokerOption, orderDetail.NonExecReason);
							}
						}
						else
						{
							ReportExecution(tracker, ExecType.Rejected, OrdStatus.Rejected, orderDetail.NonExecReason);
						}
					}
					break;
				}
				// Status 9 reports PendingCancel and leaves the tracker in place.
				case 9:
				{
					OrderTracker tracker;
					bool found;
					lock (orderLock)
					{
						found = sentOrders.TryGetValue(update.OrderID, out tracker);
					}
					if (found)
					{
						ReportPendingCancel(tracker);
					}
					break;
				}
				// Statuses 5 and 6 both remove the order from the sent maps and report it
				// cancelled.
				case 5:
				case 6:
				{
					OrderTracker tracker;
					bool found;
					lock (orderLock)
					{
						found = sentOrders.TryGetValue(update.OrderID, out tracker);
						if (found)
						{
							sentOrders.Remove(update.OrderID);
							orderIdByClOrdId.Remove(tracker.GetClOrdId());
						}
					}
					if (found)
					{
						ReportCancelled(tracker);
					}
					break;
				}
				// Status 10 reports PendingReplace and leaves the tracker in place.
				case 10:
				{
					OrderTracker tracker;
					bool found;
					lock (orderLock)
					{
						found = sentOrders.TryGetValue(update.OrderID, out tracker);
					}
					if (found)
					{
						ReportPendingReplace(tracker);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Fetches the fill by id, applies its price and lots to the tracker under orderLock, and
		/// raises a PartialFill or Fill report outside the lock. A fill for an order not in
		/// sentOrders is dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleFillUpdate(ref FillUpdStruct update)
		{
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14234), Environment.NewLine, StructFormatter.FormatFillUpdate(update));
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14264));
			FillStruct fill;
			fill = default(FillStruct);
			int result = PatsApi.GetFillById(update.FillID, ref fill);
			if (result != 0)
			{
				WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14314), result);
				return;
			}
			WriteLog(LogType.Execution, ResourceLookup.Messages.GetString(14208), Environment.NewLine, StructFormatter.FormatFill(fill));
			ExecutionReport report = null;
			bool found;
			lock (orderLock)
			{
				OrderTracker tracker;
				found = sentOrders.TryGetValue(update.OrderID, out tracker);
				if (found)
				{
					double price = double.Parse(fill.Price, CultureInfo.InvariantCulture);
					int lots = fill.Lots;
					tracker.ApplyFill(price, lots);
					// The remaining quantity decides the report type. An order of 5 filled by 2
					// and then 3 gives a partial fill with 3 left, then a full fill that removes
					// the order.
					if (tracker.GetLeavesQty() > 0)
					{
						report = CreateExecutionReport(tracker, ExecType.PartialFill, OrdStatus.PartiallyFilled);
					}
					else
					{
						report = CreateExecutionReport(tracker, ExecType.Fill, OrdStatus.Filled);
						sentOrders.Remove(update.OrderID);
						orderIdByClOrdId.Remove(tracker.GetClOrdId());
					}
					((FIXExecutionReport)report).ExecID = fill.FillId;
					((FIXExecutionReport)report).LastPx = price;
					((FIXExecutionReport)report).LastQty = (double)lots;
				}
			}
			if (found)
			{
				OnExecutionReport(report);
			}
		}

		/// <summary>
		/// Fetches the full contract record by exchange, name and date, then adds it or replaces
		/// the existing entry under the contracts lock. A failed fetch leaves the table unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleContractAdded(ref ContractUpdStruct update)
		{
			ContractKey key = new ContractKey(update.ExchangeName, update.ContractName, update.ContractDate);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(14396), key);
			ContractStruct contract;
			contract = default(ContractStruct);
			int result = PatsApi.GetContractByName(update.ExchangeName, update.ContractName, update.ContractDate, ref contract);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(14518), result);
				ReportError(result);
				return;
			}
			lock (contracts)
			{
				if (contracts.ContainsKey(key))
				{
					contracts[key] = contract;
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(14642), key);
				}
				else
				{
					contracts.Add(key, contract);
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(14810));
				}
			}
		}

		/// <summary>
		/// Removes the contract under the lock; a missing key is only logged. Market data records
		/// for the contract are not touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleContractDeleted(ref ContractUpdStruct update)
		{
			ContractKey key = new ContractKey(update.ExchangeName, update.ContractName, update.ContractDate);
			lock (contracts)
			{
				if (contracts.ContainsKey(key))
				{
					contracts.Remove(key);
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(14858), key);
				}
				else
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(14950), key);
				}
			}
		}

		/// <summary>
		/// Fetches the commodity by name and adds it or replaces the existing entry. Unlike
		/// contracts, this table is updated without a lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleCommodityUpdate(ref CommodityUpdStruct update)
		{
			SymbolKey key = new SymbolKey(update.ExchangeName, update.ContractName);
			CommodityStruct commodity = default(CommodityStruct);
			int result = PatsApi.GetCommodityByName(update.ExchangeName, update.ContractName, ref commodity);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(15056), key);
				ReportError(result);
				return;
			}
			if (commodities.ContainsKey(key))
			{
				commodities[key] = commodity;
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(15152), key);
			}
			else
			{
				commodities.Add(key, commodity);
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(15246), key);
			}
		}

		/// <summary>
		/// Raises an error with the native message text for the code, read as an ANSI string, and
		/// -1 as the first argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportError(int errorCode)
		{
			OnError(-1, errorCode, Marshal.PtrToStringAnsi(PatsApi.GetErrorMessage(errorCode)));
		}

		/// <summary>
		/// Maps a FIX order type to candidate PATS order type ids and returns the OrderType of the
		/// first one this exchange offers. Stop tries 5 then 6, and StopLimit tries 16 then 7; any
		/// other OrdType, or no candidate found, gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string FindOrderType(string exchangeName, OrdType ordType)
		{
			int[] orderTypeIds = null;
			switch (ordType)
			{
				case OrdType.Market:
					orderTypeIds = new int[1] { 1 };
					break;
				case OrdType.Limit:
					orderTypeIds = new int[1] { 2 };
					break;
				case OrdType.Stop:
					orderTypeIds = new int[2] { 5, 6 };
					break;
				case OrdType.StopLimit:
					orderTypeIds = new int[2] { 16, 7 };
					break;
			}
			if (orderTypeIds == null)
			{
				return null;
			}
			foreach (int orderTypeId in orderTypeIds)
			{
				TaggedKey key = new TaggedKey(exchangeName, orderTypeId);
				if (orderTypes.ContainsKey(key))
				{
					return orderTypes[key].OrderType;
				}
			}
			return null;
		}

		/// <summary>
		/// Maps Open and Default to 'O' and Close to 'C'. Any other position effect gives null,
		/// which new orders reject and amends ignore.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private char? GetOpenOrClose(PositionEffect positionEffect)
		{
			switch (positionEffect)
			{
				case PositionEffect.Open:
					return 'O';
				case PositionEffect.Close:
					return 'C';
				case PositionEffect.Default:
					return 'O';
				default:
					return null;
			}
		}

		/// <summary>
		/// Wraps the order in a fresh tracker that is never stored, only to build and raise a
		/// Rejected report with the reason as Text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RejectOrder(NewOrderSingle order, string reason)
		{
			ReportExecution(new OrderTracker(order), ExecType.Rejected, OrdStatus.Rejected, reason);
		}

		/// <summary>
		/// OrigClOrdID comes from the pending cancel request when there is one, and otherwise from
		/// the tracker's current ClOrdID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportPendingCancel(OrderTracker tracker)
		{
			ExecutionReport executionReport = CreateExecutionReport(tracker, ExecType.PendingCancel, OrdStatus.PendingCancel);
			((FIXExecutionReport)executionReport).OrigClOrdID = ((tracker.GetCancelRequest() != null) ? ((FIXOrderCancelRequest)tracker.GetCancelRequest()).OrigClOrdID : tracker.GetClOrdId());
			OnExecutionReport(executionReport);
		}

		/// <summary>
		/// Uses the same OrigClOrdID rule as ReportPendingCancel, so a cancel that PATS started on
		/// its own cites the order's own ClOrdID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportCancelled(OrderTracker tracker)
		{
			ExecutionReport executionReport = CreateExecutionReport(tracker, ExecType.Cancelled, OrdStatus.Cancelled);
			((FIXExecutionReport)executionReport).OrigClOrdID = ((tracker.GetCancelRequest() != null) ? ((FIXOrderCancelRequest)tracker.GetCancelRequest()).OrigClOrdID : tracker.GetClOrdId());
			OnExecutionReport(executionReport);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportPendingReplace(OrderTracker tracker)
		{
			// OrigClOrdID comes from the pending replace request when there is one, otherwise from
			// the tracker's current ClOrdID.
			ExecutionReport executionReport = CreateExecutionReport(tracker, ExecType.PendingReplace, OrdStatus.PendingReplace);
			((FIXExecutionReport)executionReport).OrigClOrdID = ((tracker.GetReplaceRequest() != null) ? ((FIXOrderCancelReplaceRequest)tracker.GetReplaceRequest()).OrigClOrdID : tracker.GetClOrdId());
			OnExecutionReport(executionReport);
		}

		/// <summary>
		/// The report starts from the updated tracker, then takes OrigClOrdID, quantity and both
		/// prices from the applied replace request.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportReplaced(OrderTracker tracker, OrderCancelReplaceRequest lastAmendOrderRequest)
		{
			ExecutionReport executionReport = CreateExecutionReport(tracker, ExecType.Replace, OrdStatus.Replaced);
			((FIXExecutionReport)executionReport).OrigClOrdID = ((FIXOrderCancelReplaceRequest)lastAmendOrderRequest).OrigClOrdID;
			((FIXExecutionReport)executionReport).OrderQty = ((FIXOrderCancelReplaceRequest)lastAmendOrderRequest).OrderQty;
			((FIXExecutionReport)executionReport).Price = ((FIXOrderCancelReplaceRequest)lastAmendOrderRequest).Price;
			((FIXExecutionReport)executionReport).StopPx = ((FIXOrderCancelReplaceRequest)lastAmendOrderRequest).StopPx;
			OnExecutionReport(executionReport);
		}

		/// <summary>
		/// Builds a report from the tracker's current state. OrderID is set only after status 2 has
		/// stored the PATS id, so reports for held or queued orders carry no OrderID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ExecutionReport CreateExecutionReport(OrderTracker tracker, ExecType execType, OrdStatus ordStatus)
		{
			ExecutionReport executionReport = new ExecutionReport();
			((FIXExecutionReport)executionReport).TransactTime = Clock.Now;
			((FIXExecutionReport)executionReport).ClOrdID = tracker.GetClOrdId();
			if (tracker.GetOrigClOrdId() != null)
			{
				((FIXExecutionReport)executionReport).OrderID = tracker.GetOrigClOrdId();
			}
			((FIXExecutionReport)executionReport).Symbol = ((FIXNewOrderSingle)tracker.GetOrder()).Symbol;
			executionReport.Side = tracker.GetOrder().Side;
			executionReport.OrdType = tracker.GetOrder().OrdType;
			executionReport.TimeInForce = tracker.GetOrder().TimeInForce;
			((FIXExecutionReport)executionReport).OrderQty = (double)tracker.GetOrderQty();
			((FIXExecutionReport)executionReport).Price = tracker.GetPrice();
			((FIXExecutionReport)executionReport).StopPx = tracker.GetStopPrice();
			((FIXExecutionReport)executionReport).AvgPx = tracker.GetAvgPx();
			((FIXExecutionReport)executionReport).CumQty = (double)tracker.GetCumQty();
			((FIXExecutionReport)executionReport).LeavesQty = (double)tracker.GetLeavesQty();
			executionReport.ExecType = execType;
			executionReport.OrdStatus = ordStatus;
			return executionReport;
		}

		/// <summary>
		/// NonExecReason becomes the report's Text only when it is not empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportExecution(OrderTracker tracker, ExecType execType, OrdStatus ordStatus, string nonExecReason)
		{
			ExecutionReport executionReport = CreateExecutionReport(tracker, execType, ordStatus);
			if (!string.IsNullOrEmpty(nonExecReason))
			{
				((FIXExecutionReport)executionReport).Text = nonExecReason;
			}
			OnExecutionReport(executionReport);
		}

		/// <summary>
		/// Counts the order types and reads them by index from 0 to count minus 1. A failed read
		/// clears the whole table, and a duplicate exchange and id pair is logged while the first
		/// entry is kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadOrderTypes()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15336));
			int entryCount = 0;
			int result = PatsApi.CountOrderTypes(ref entryCount);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(15404), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15504), entryCount);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15564));
			for (int i = 0; i < entryCount; i++)
			{
				OrderTypeStruct orderType;
				orderType = default(OrderTypeStruct);
				AmendOrderTypesStruct amendOrderType;
				amendOrderType = default(AmendOrderTypesStruct);
				result = PatsApi.GetOrderType(i, ref orderType, ref amendOrderType);
				if (result != 0)
				{
					orderTypes.Clear();
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(15612), result);
					ReportError(result);
					return;
				}
				TaggedKey key = new TaggedKey(orderType.ExchangeName, orderType.OrderTypeID);
				if (orderTypes.ContainsKey(key))
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(15692), key);
				}
				else
				{
					orderTypes.Add(key, orderType);
				}
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// Follows the same count-then-index pattern: a failed read clears the exchanges, and
		/// duplicate names keep the first entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadExchanges()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15764));
			int entryCount = 0;
			int result = PatsApi.CountExchanges(ref entryCount);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(15828), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15924), entryCount);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(15980));
			for (int i = 0; i < entryCount; i++)
			{
				ExchangeStruct exchange;
				exchange = default(ExchangeStruct);
				result = PatsApi.GetExchange(i, ref exchange);
				if (result != 0)
				{
					exchanges.Clear();
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16024), result);
					ReportError(result);
					return;
				}
				if (exchanges.ContainsKey(exchange.Name))
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16100), exchange.Name);
				}
				else
				{
					exchanges.Add(exchange.Name, exchange);
				}
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// Follows the same pattern, but a failed read returns while keeping the commodities read
		/// so far.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCommodities()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16168));
			int entryCount = 0;
			int result = PatsApi.CountCommodities(ref entryCount);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(16236), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16336), entryCount);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16396));
			for (int i = 0; i < entryCount; i++)
			{
				CommodityStruct commodity;
				commodity = default(CommodityStruct);
				result = PatsApi.GetCommodity(i, ref commodity);
				if (result != 0)
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16444), result);
					ReportError(result);
					return;
				}
				SymbolKey key = new SymbolKey(commodity.ExchangeName, commodity.ContractName);
				if (commodities.ContainsKey(key))
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16524), key);
				}
				else
				{
					commodities.Add(key, commodity);
				}
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// A failed read clears every contract. Entries are added without taking the contracts lock
		/// that the contract callbacks use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadContracts()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16594));
			int entryCount = 0;
			int result = PatsApi.CountContracts(ref entryCount);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(16658), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16754), entryCount);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16810));
			for (int i = 0; i < entryCount; i++)
			{
				ContractStruct contract;
				contract = default(ContractStruct);
				result = PatsApi.GetContract(i, ref contract);
				if (result != 0)
				{
					contracts.Clear();
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16854), result);
					ReportError(result);
					return;
				}
				ContractKey key = new ContractKey(contract.ExchangeName, contract.ContractName, contract.ContractDate);
				if (contracts.ContainsKey(key))
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(16930), key);
				}
				else
				{
					contracts.Add(key, contract);
				}
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// A failed read clears the accounts, and a duplicate account string keeps the first entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadTraderAccounts()
		{
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(16998));
			int entryCount = 0;
			int result = PatsApi.CountTraders(ref entryCount);
			if (result != 0)
			{
				WriteLog(LogType.System, ResourceLookup.Messages.GetString(17058), result);
				ReportError(result);
				return;
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(17150), entryCount);
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(17202));
			for (int i = 0; i < entryCount; i++)
			{
				TraderAcctStruct trader;
				trader = default(TraderAcctStruct);
				result = PatsApi.GetTrader(i, ref trader);
				if (result != 0)
				{
					traderAccounts.Clear();
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(17242), result);
					ReportError(result);
					return;
				}
				if (traderAccounts.ContainsKey(trader.TraderAccount))
				{
					WriteLog(LogType.System, ResourceLookup.Messages.GetString(17314), trader.TraderAccount);
				}
				else
				{
					traderAccounts.Add(trader.TraderAccount, trader);
				}
			}
			WriteLog(LogType.System, ResourceLookup.Messages.GetString(8736));
		}

		/// <summary>
		/// Empties the market data records and the reference tables, moves every callback delegate
		/// into retiredHandlers and resets the fields. The next OnConnect therefore initialises the
		/// library and registers every callback again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearSessionData()
		{
			lock (marketDataLock)
			{
				marketDataRecords.Clear();
			}
			exchanges.Clear();
			commodities.Clear();
			contracts.Clear();
			traderAccounts.Clear();
			orderTypes.Clear();
			retiredHandlers.AddRange(new Delegate[] { hostLinkStateHandler, priceLinkStateHandler, logonStatusHandler, forcedLogoutHandler, downloadCompleteHandler, tickerUpdateHandler, orderUpdateHandler, fillUpdateHandler, contractAddedHandler, contractDeletedHandler, commodityUpdateHandler });
			isInitialised = false;
			hostLinkStateHandler = null;
			priceLinkStateHandler = null;
			logonStatusHandler = null;
			forcedLogoutHandler = null;
			downloadCompleteHandler = null;
			tickerUpdateHandler = null;
			orderUpdateHandler = null;
			fillUpdateHandler = null;
			contractAddedHandler = null;
			contractDeletedHandler = null;
			commodityUpdateHandler = null;
		}

        /// <summary>
        /// Splits the instrument's symbol for this provider on '|' into contract name and date,
        /// trimming both, and pairs them with the instrument's exchange. For example, "AB | 2"
        /// gives name "AB" and date "2", and a symbol with no '|' gives an empty date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ContractKey GetContractKey(Instrument instrument)
		{
			string securityExchange = instrument.GetSecurityExchange(Name);
			string contractName = string.Empty;
			string contractDate = string.Empty;
			string[] parts = instrument.GetSymbol(Name).Split('|');
			if (parts.Length > 0)
			{
				contractName = parts[0].Trim();
			}
			if (parts.Length > 1)
			{
				contractDate = parts[1].Trim();
			}
			return new ContractKey(securityExchange, contractName, contractDate);
		}
    }
}
