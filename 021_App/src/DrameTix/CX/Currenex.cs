/*
 * Configures a FIX 4.2 trading provider on top of QuickFIX42CommonProvider and fills in
 * venue-specific FIX fields before outgoing messages reach the base class. The constructor sets
 * defaults, points the dictionary, log and store paths at installation directories, and registers
 * the instance with ProviderManager. Market data requests get their depth, update type and
 * aggregation from MarketDepth. New orders get HandlInst, TransactTime and defaults from
 * ExpireSeconds, Account and ClientID. Cancel and cancel/replace requests copy the account and tag
 * 109 from the original order found by OrigClOrdID, so they carry what was first sent.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DrameTix;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.CX
{
	/// <summary>
	/// The attributed properties below are the editable settings, grouped by Category for
	/// property-grid display; the overrides apply them to each outgoing message.
	/// </summary>
	public class Currenex : QuickFIX42CommonProvider
	{
		private string pricePassword;
		private string orderPassword;
		private bool emitAllQuotes;
		private MarketDepthMode marketDepth;
		private int expireSeconds;
		private string account;
		private string clientID;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Currenex()
		{
			PricePassword = string.Empty;
			OrderPassword = string.Empty;
			EmitAllQuotes = true;
			MarketDepth = MarketDepthMode.FullBook;
			ExpireSeconds = 5;
			Account = string.Empty;
			ClientID = string.Empty;
			// The dictionary path comes from a catalog format string filled with the FIX
			// directory, so it follows the installation location.
			base.DataDictionary = string.Format(MessageCatalog.GetString(0), Framework.Installation.FIXDir.FullName);
			base.FileLogPath = Framework.Installation.LogDir.FullName;
            base.FileStorePath = Framework.Installation.LogDir.FullName;
            base.PriceFileStorePath = Framework.Installation.LogDir.FullName;
            base.OrderFileStorePath = Framework.Installation.LogDir.FullName;
            // Registration comes last, after every default and path is set, so the manager
            // receives a fully configured instance; each constructed instance registers itself.
            ProviderManager.Add(this);
		}

		public override string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return MessageCatalog.GetString(36);
			}
		}

		public override string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return MessageCatalog.GetString(56);
			}
		}

		public override string URL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return MessageCatalog.GetString(100);
			}
		}

		public override byte Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 28;
			}
		}

		[DisplayName("Password")]
		[PasswordPropertyText(true)]
		[Category("Session Settings (Price)")]
		[Description("Price session password")]
		public string PricePassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pricePassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				pricePassword = value;
			}
		}

		[Category("Session Settings (Order)")]
		[DisplayName("Password")]
		[PasswordPropertyText(true)]
		[Description("Order session password")]
		public string OrderPassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return orderPassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				orderPassword = value;
			}
		}

		[Category("Market Data")]
		[DefaultValue(true)]
		public bool EmitAllQuotes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return emitAllQuotes;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				emitAllQuotes = value;
			}
		}

		[DefaultValue(MarketDepthMode.FullBook)]
		[Category("Market Data")]
		public MarketDepthMode MarketDepth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return marketDepth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				marketDepth = value;
			}
		}

		[Category("Execution Defaults")]
		[DefaultValue(5)]
		[Description("It is used as default value when TimeInForce=GoodForSeconds")]
		public int ExpireSeconds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return expireSeconds;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				expireSeconds = value;
			}
		}

		[Category("Execution Defaults")]
		public string Account
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return account;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				account = value;
			}
		}

		[Category("Execution Defaults")]
		public string ClientID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return clientID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				clientID = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override QuickFIX42CommonApplication CreateApplicationInstance()
		{
            // Each call builds a new application bound to this provider, which gives it access to
            // these settings.
            return new App.Fix.CurrenexFixApplication(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendMarketDataRequest(FIXMarketDataRequest request)
		{
			// FullBook maps to FIX depth 0 and TopOfBook to 1; any other mode leaves whatever
			// depth is already on the request.
			switch (MarketDepth)
			{
			case MarketDepthMode.FullBook:
				request.MarketDepth = 0;
				break;
			case MarketDepthMode.TopOfBook:
				request.MarketDepth = 1;
				break;
			}
			// Update type 1 asks for incremental refresh, and the book is always requested
			// aggregated, whatever the depth mode.
			request.MDUpdateType = 1;
			request.AggregatedBook = true;
			base.SendMarketDataRequest(request);
		}

		/// <summary>
		/// HandlInst is forced to '1' (automated private execution) on every new order before any
		/// defaults are applied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendNewOrderSingle(NewOrderSingle order)
		{
			((FIXNewOrderSingle)order).HandlInst = '1';
			// Tag 60 is TransactTime; a caller-supplied value is kept, otherwise the current Clock
			// time in UTC is stamped.
			if (!((FIXGroup)order).ContainsField(60))
			{
				((FIXNewOrderSingle)order).TransactTime = Clock.Now.ToUniversalTime();
			}
			// ExpireSeconds is defaulted only when tag 59 is present, TimeInForce is
			// GoodForSeconds and tag 7558 is absent; with default settings such an order gets 5.
			if (((FIXGroup)order).ContainsField(59) && order.TimeInForce == TimeInForce.GoodForSeconds && !((FIXGroup)order).ContainsField(7558))
			{
				((FIXNewOrderSingle)order).ExpireSeconds = ExpireSeconds;
			}
			// The provider Account fills in only when the order's own account is blank or
			// whitespace and the setting is not, so an order's own account wins.
			if (string.IsNullOrWhiteSpace(((FIXNewOrderSingle)order).Account) && !string.IsNullOrWhiteSpace(Account))
			{
				((FIXNewOrderSingle)order).Account = Account;
			}
			// Tag 109 (ClientID) follows the same rule as Account.
			if (string.IsNullOrWhiteSpace(((FIXGroup)order).GetStringValue(109)) && !string.IsNullOrWhiteSpace(ClientID))
			{
				((FIXGroup)order).SetStringValue(109, ClientID);
			}
			base.SendNewOrderSingle(order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendOrderCancelRequest(OrderCancelRequest request)
		{
			if (!((FIXGroup)request).ContainsField(60))
			{
				((FIXOrderCancelRequest)request).TransactTime = Clock.Now.ToUniversalTime();
			}
			// The original order is looked up by OrigClOrdID; if the entry is not a
			// FIXNewOrderSingle, the request goes out with only the timestamp added.
			FIXNewOrderSingle fIXNewOrderSingle = ((InstrumentOrderListTable)OrderManager.Orders).All[((FIXOrderCancelRequest)request).OrigClOrdID] as FIXNewOrderSingle;
			if (fIXNewOrderSingle != null)
			{
				// Types '3' and '4' (stop and stop limit in FIX) are echoed in tag 40 and 'T' is
				// sent as 'V'; other types leave tag 40 as the caller set it.
				switch (fIXNewOrderSingle.OrdType)
				{
				case '3':
				case '4':
					((FIXGroup)request).SetCharValue(40, fIXNewOrderSingle.OrdType);
					break;
				case 'T':
					((FIXGroup)request).SetCharValue(40, 'V');
					break;
				}
				// The original's account and tag 109 overwrite the request's values, but only when
				// they are non-blank.
				if (!string.IsNullOrWhiteSpace(fIXNewOrderSingle.Account))
				{
					((FIXOrderCancelRequest)request).Account = fIXNewOrderSingle.Account;
				}
				if (!string.IsNullOrWhiteSpace(((FIXGroup)fIXNewOrderSingle).GetStringValue(109)))
				{
					((FIXGroup)request).SetStringValue(109, ((FIXGroup)fIXNewOrderSingle).GetStringValue(109));
				}
			}
			base.SendOrderCancelRequest(request);
		}

		/// <summary>
		/// HandlInst and TransactTime are set as for new orders; unlike a cancel, tag 40 is not
		/// rewritten, and only the account and tag 109 are carried over from the original.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
		{
			((FIXOrderCancelReplaceRequest)request).HandlInst = '1';
			if (!((FIXGroup)request).ContainsField(60))
			{
				((FIXOrderCancelReplaceRequest)request).TransactTime = Clock.Now.ToUniversalTime();
			}
			FIXNewOrderSingle fIXNewOrderSingle = ((InstrumentOrderListTable)OrderManager.Orders).All[((FIXOrderCancelReplaceRequest)request).OrigClOrdID] as FIXNewOrderSingle;
			if (fIXNewOrderSingle != null)
			{
				if (!string.IsNullOrWhiteSpace(fIXNewOrderSingle.Account))
				{
					((FIXOrderCancelReplaceRequest)request).Account = fIXNewOrderSingle.Account;
				}
				if (!string.IsNullOrWhiteSpace(((FIXGroup)fIXNewOrderSingle).GetStringValue(109)))
				{
					((FIXGroup)request).SetStringValue(109, ((FIXGroup)fIXNewOrderSingle).GetStringValue(109));
				}
			}
			base.SendOrderCancelReplaceRequest(request);
		}

		/// <summary>
		/// The as cast yields null when the stored entry is not a RequestRecord.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RequestRecord FindRequest(string requestId)
		{
			return mdRequests[(object)requestId] as RequestRecord;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ClearRequests()
		{
			mdRequests.Clear();
		}
	}
}
