/*
 * Configures a QuickFIX-based provider that sends orders, receives market data and instrument
 * definitions, and fills default order fields from its own settings. OnInitExecutionProvider and
 * OnInitSettings set the starting values of the order defaults, heartbeat, data dictionary path
 * and passwords. OnValidateSettings then warns about blank passwords on enabled sessions. Each
 * outgoing NewOrderSingle passes through OnSend, which copies any non-blank default into a blank
 * field before handing the order to the base class. The explicit interface events and the market
 * data filter only forward to the base class, so handlers added through an interface land on the
 * same base event.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DrameTix;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Providers;
using DrameTix.TT.Common;
using ExecutionOptions = DrameTix.TT.FIX.ExecutionOptions;

namespace DrameTix.TT
{
	public class TTFIX : QuickFIXProvider, IExecutionProvider, IInstrumentProvider, IMarketDataProvider, IProvider
	{
		/// <summary>
		/// Default account. OnSend copies its trimmed value into orders whose own Account is blank
		/// or whitespace; a blank value here leaves orders unchanged.
		/// </summary>
		[Category("Execution (Defaults)")]
		public string Account
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.account;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.account = value;
			}
		}

		/// <summary>
		/// Default value for FIX tag 16104, applied by OnSend under the same blank-field rule as
		/// Account.
		/// </summary>
		[Category("Execution (Defaults)")]
		public string TTUserTag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userTag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userTag = value;
			}
		}

		/// <summary>
		/// Default value for FIX tag 18203, applied by OnSend under the same blank-field rule as
		/// Account.
		/// </summary>
		[Category("Execution (Defaults)")]
		public string TTExchangeGateway
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.exchangeGateway;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.exchangeGateway = value;
			}
		}

		/// <summary>
		/// Default value for FIX tag 18220, applied by OnSend under the same blank-field rule as
		/// Account.
		/// </summary>
		[Category("Execution (Defaults)")]
		public string TTBrokerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.brokerId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.brokerId = value;
			}
		}

		/// <summary>
		/// The setter is private, so only OnInitExecutionProvider replaces this object;
		/// ExecutionOptionsStr reads and writes through whatever instance it holds.
		/// </summary>
		[DisplayName("Exchanges")]
		[Category("Execution (Defaults)")]
		public ExecutionOptions ExecutionOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.executionOptions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.executionOptions = value;
			}
		}

		/// <summary>
		/// Hidden from the property grid, this carries ExecutionOptions as a string. The setter
		/// deserializes into the existing instance rather than creating one, so
		/// OnInitExecutionProvider must have run first or the call throws NullReferenceException.
		/// </summary>
		[Browsable(false)]
		public string ExecutionOptionsStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.ExecutionOptions.Serialize();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ExecutionOptions.Deserialize(value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitExecutionProvider()
		{
			// Every execution default is reset to an empty string, which OnSend treats as no
			// default, and a fresh ExecutionOptions replaces any earlier one.
			this.Account = string.Empty;
			this.TTUserTag = string.Empty;
			this.TTExchangeGateway = string.Empty;
			this.TTBrokerID = string.Empty;
			this.ExecutionOptions = new ExecutionOptions();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSend(NewOrderSingle order)
		{
			// A field is filled only when the order's value is null, empty or whitespace and the
			// default is not; an order that already carries a value keeps it. For example, Account
			// " ACC1 " with an order Account of "" yields "ACC1". The casts throw
			// InvalidCastException if the order is not a FIXNewOrderSingle.
			if (string.IsNullOrWhiteSpace(((FIXNewOrderSingle)order).Account) && !string.IsNullOrWhiteSpace(this.Account))
			{
				((FIXNewOrderSingle)order).Account = this.Account.Trim();
			}
			// The same rule is applied to tags 16104, 18203 and 18220, each fed from its own
			// property.
			if (string.IsNullOrWhiteSpace(((FIXGroup)order).GetStringValue(16104)) && !string.IsNullOrWhiteSpace(this.TTUserTag))
			{
				((FIXGroup)order).SetStringValue(16104, this.TTUserTag.Trim());
			}
			if (string.IsNullOrWhiteSpace(((FIXGroup)order).GetStringValue(18203)) && !string.IsNullOrWhiteSpace(this.TTExchangeGateway))
			{
				((FIXGroup)order).SetStringValue(18203, this.TTExchangeGateway.Trim());
			}
			if (string.IsNullOrWhiteSpace(((FIXGroup)order).GetStringValue(18220)) && !string.IsNullOrWhiteSpace(this.TTBrokerID))
			{
				((FIXGroup)order).SetStringValue(18220, this.TTBrokerID.Trim());
			}
			// Defaults are written before base.OnSend so that the filled fields are part of what
			// the base class sends.
			base.OnSend(order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override QuickFIXApplication CreateApplication()
		{
			// OnGetBrokerInfo casts the application field to this same type, so the two must
			// change together.
			return new FixMarketDataGateway.FixGatewayApplication();
		}

		/// <summary>
		/// The cast throws InvalidCastException if the application field holds any other type, and
		/// a null field gives NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnGetBrokerInfo(BrokerInfo brokerInfo)
		{
			((FixMarketDataGateway.FixGatewayApplication)this.application).FillBrokerInfo(brokerInfo);
		}

		/// <summary>
		/// This is overridden only to add Browsable(true), so the bar factory shows in the property
		/// grid; get and set go straight to the base.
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

		/// <summary>
		/// DefaultValue(30) does not set the value. It tells the designer what reset and
		/// serialization treat as the default, and it matches the 30 that OnInitSettings assigns.
		/// </summary>
		[DefaultValue(30)]
		public override int HeartBtInt
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.HeartBtInt;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.HeartBtInt = value;
			}
		}

		/// <summary>
		/// OnValidateSettings checks this password only when the price session is enabled.
		/// </summary>
		[Category("Session (PRICE)")]
		[PasswordPropertyText(true)]
		[DisplayName("Password")]
		public string PricePassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.pricePassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.pricePassword = value;
			}
		}

		/// <summary>
		/// OnValidateSettings checks this password only when the order session is enabled.
		/// </summary>
		[Category("Session (ORDER)")]
		[PasswordPropertyText(true)]
		[DisplayName("Password")]
		public string OrderPassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.orderPassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.orderPassword = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitSettings()
		{
			// The base settings are initialized first so that the heartbeat and data dictionary
			// path set below override whatever the base assigned.
			base.OnInitSettings();
			this.HeartBtInt = 30;
			// The path comes from a format string in the string table, filled with the full path
			// of the installation's FIX directory.
			this.DataDictionary = string.Format(StringTable.StringTable.GetString(476), Framework.Installation.FIXDir.FullName);
			this.PricePassword = string.Empty;
			this.OrderPassword = string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnValidateSettings(ProviderSettingErrorList errors)
		{
			base.OnValidateSettings(errors);
			// Blank passwords raise warnings, not errors, and only for enabled sessions; a
			// disabled session with no password passes.
			if (this.PriceSessionEnabled && string.IsNullOrWhiteSpace(this.PricePassword))
			{
				errors.AddWarning(StringTable.StringTable.GetString(512));
			}
			if (base.OrderSessionEnabled && string.IsNullOrWhiteSpace(this.OrderPassword))
			{
				errors.AddWarning(StringTable.StringTable.GetString(568));
			}
		}

		public override byte Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 10;
			}
		}

		public override string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringTable.StringTable.GetString(624);
			}
		}

		public override string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringTable.StringTable.GetString(640);
			}
		}

		public override string URL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringTable.StringTable.GetString(708);
			}
		}

		public override Version Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetFullVersion(1, 3);
			}
		}

		public override string BeginString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringTable.StringTable.GetString(780);
			}
		}

		/// <summary>
		/// Each explicit interface event forwards add and remove to the matching base event, so
		/// subscribers through the interface and through the class share one handler list.
		/// </summary>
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

		/// <summary>
		/// The interface property reads and writes the same base filter as the class's own
		/// MarketDataFilter.
		/// </summary>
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

		/// <summary>
		/// These execution defaults stay null until OnInitExecutionProvider sets them; OnSend's
		/// IsNullOrWhiteSpace checks treat null and empty alike.
		/// </summary>
		private string account;

		private string userTag;

		private string exchangeGateway;

		private string brokerId;

		private ExecutionOptions executionOptions;

		private string pricePassword;

		private string orderPassword;
	}
}
