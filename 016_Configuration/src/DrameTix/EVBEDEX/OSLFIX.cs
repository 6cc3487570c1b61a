/*
 * Configures a FIX 4.2 provider and adds per-provider defaults to outgoing orders. The constructor
 * points the data dictionary and the file store and log paths at the installation folders, sets
 * the defaults, and registers the new instance with ProviderManager. Market data requests go to
 * the application only while connected; otherwise an error is emitted and the request is dropped.
 * New orders and cancel/replace requests have a blank Account and ClientID filled from the
 * provider's values and HandlInst overwritten, and are then handed to the base class to send.
 */
using QuickFixBridge;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Providers;
using System;
using System.ComponentModel;

namespace DrameTix.EVBEDEX
{
    public class OSLFIX : QuickFIX42CommonProvider
    {
        private string account;

        private string clientId;

        private char handlInst;

        private int marketDepth;

        private InstrumentServer instrumentServer;

        private int requestMDInterval;

        public OSLFIX()
        {
            // The dictionary path is joined with a backslash, so it resolves to FIX42.xml directly
            // inside the installation's FIX directory.
            base.DataDictionary = string.Format("{0}\\FIX42.xml", Framework.Installation.FIXDir.FullName);
            base.FileStorePath = Framework.Installation.LogDir.FullName;
            base.FileLogPath = Framework.Installation.LogDir.FullName;
            base.PriceFileStorePath = Framework.Installation.LogDir.FullName;
            base.OrderFileStorePath = Framework.Installation.LogDir.FullName;
            // Keep these starting values equal to the DefaultValue attributes on the matching
            // properties (HandlInst '1', MarketDepth 0, InstrumentServer.Price, RequestMDInterval
            // 20).
            this.Account = string.Empty;
            this.ClientID = string.Empty;
            this.HandlInst = '1';
            this.MarketDepth = 0;
            this.InstrumentServer = InstrumentServer.Price;
            this.RequestMDInterval = 20;
            // Registration happens in the constructor, so every OSLFIX created is added to
            // ProviderManager.
            ProviderManager.Add(this);
        }

        protected override QuickFIX42CommonApplication CreateApplicationInstance()
        {
            // Supplies the application object for the base provider; the bridge is constructed
            // with this provider instance.
            return new QuickFix42Bridge(this);
        }

        [Category("Execution (Defaults)")]
        public string Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
            }
        }

        [Category("Execution (Defaults)")]
        public string ClientID
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }

        [DefaultValue('1')]
        [Category("Execution (Defaults)")]
        public char HandlInst
        {
            get
            {
                return this.handlInst;
            }
            set
            {
                this.handlInst = value;
            }
        }

        [DefaultValue(0)]
        [Category("Market data (Defaults)")]
        public int MarketDepth
        {
            get
            {
                return this.marketDepth;
            }
            set
            {
                this.marketDepth = value;
            }
        }

        [Category("Instruments")]
        [DefaultValue(InstrumentServer.Price)]
        public InstrumentServer InstrumentServer
        {
            get
            {
                return this.instrumentServer;
            }
            set
            {
                this.instrumentServer = value;
            }
        }

        [DefaultValue(20)]
        [Category("Market data (Defaults)")]
        public int RequestMDInterval
        {
            get
            {
                return this.requestMDInterval;
            }
            set
            {
                this.requestMDInterval = value;
            }
        }

        public override string Name
        {
            get
            {
                return "EVBEDEX";
            }
        }

        public override string Title
        {
            get
            {
                return "EVBEDEX";
            }
        }

        public override byte Id
        {
            get
            {
                return 32;
            }
        }

        public override string URL
        {
            get
            {
                return "www.oslcclearing.com";
            }
        }

        public override void SendMarketDataRequest(FIXMarketDataRequest request)
        {
            // When not connected, nothing is sent and no exception is thrown; the caller learns of
            // the failure only through the emitted error.
            if (base.IsConnected)
            {
                this.application.Send(request);
                return;
            }
            base.EmitError("Request failed. Client is not connected");
        }

        public override void SendNewOrderSingle(NewOrderSingle order)
        {
            // An account already on the order wins; the provider's Account is used only when the
            // order's is null, empty or whitespace and the default itself is not blank. Example:
            // order Account "" and provider Account " A1 " gives "A1" after Trim.
            if (string.IsNullOrWhiteSpace(((FIXNewOrderSingle)order).Account) && !string.IsNullOrWhiteSpace(this.Account))
            {
                ((FIXNewOrderSingle)order).Account = this.Account.Trim();
            }
            // FIX tag 109 is ClientID. It follows the same rule as Account: it is filled only when
            // the order has no usable value.
            if (string.IsNullOrWhiteSpace(((FIXGroup)order).GetStringValue(109)) && !string.IsNullOrWhiteSpace(this.ClientID))
            {
                ((FIXGroup)order).SetStringValue(109, this.ClientID.Trim());
            }
            ((FIXNewOrderSingle)order).HandlInst = this.HandlInst;
            // By this point HandlInst has been set from the provider, replacing whatever the order
            // carried.
            base.SendNewOrderSingle(order);
        }

        public override void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
        {
            // Applies the same defaults as SendNewOrderSingle: Account and tag 109 are filled only
            // when blank, and HandlInst is always overwritten.
            if (string.IsNullOrWhiteSpace(((FIXOrderCancelReplaceRequest)request).Account) && !string.IsNullOrWhiteSpace(this.Account))
            {
                ((FIXOrderCancelReplaceRequest)request).Account = this.Account.Trim();
            }
            if (string.IsNullOrWhiteSpace(((FIXGroup)request).GetStringValue(109)) && !string.IsNullOrWhiteSpace(this.ClientID))
            {
                ((FIXGroup)request).SetStringValue(109, this.ClientID.Trim());
            }
            ((FIXOrderCancelReplaceRequest)request).HandlInst = this.HandlInst;
            base.SendOrderCancelReplaceRequest(request);
        }
    }
}
