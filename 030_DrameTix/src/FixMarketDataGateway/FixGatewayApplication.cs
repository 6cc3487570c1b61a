/*
 * Bridges the framework's FIX messages and a QuickFIX 4.2 connection that has separate price and
 * order sessions. Outbound market data, order, cancel, replace and security definition requests
 * become QuickFix42 messages. Inbound snapshots, incremental refreshes, rejects, execution reports
 * and security definitions are mapped back and raised through the base class's On... methods.
 * Market data subscriptions are tracked in two dictionaries guarded by locker, and both are
 * cleared when the price session logs out. Order-session logon sends a "BO" subscription, whose
 * "BP" replies build per-account books in sessionState for FillBrokerInfo to read. Outgoing prices
 * are divided by a per-instrument factor from GetInstrumentInfo, and incoming prices are
 * multiplied by it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using DrameTix;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.FIX;
using FIXFieldTag = DrameTix.FIX.FIXFields;
using DrameTix.Execution;
using DrameTix.Providers;
using DrameTix.FIXApplication;
using DrameTix.TT;
using DrameTix.TT.Common;

using DepthProvider;
using OrderEntries;
using OrderTracking;
using Pricing;
using SecurityKeys;
using SessionTracking;
using TradeRecords;

namespace FixMarketDataGateway
{
	/// <summary>
	/// Shares one instance between QuickFIX callback threads and framework OnSend calls, so the
	/// dictionaries and sessionState below are only touched inside locks.
	/// </summary>
	class FixGatewayApplication : QuickFIXApplication
	{
        /// <summary>
        /// Maps an MDReqID to the DepthRecord holding the trade, quote and level2 flags requested
        /// for that subscription. Snapshot, refresh and reject handlers find their record here by
        /// the MDReqID of the incoming message. It is kept in step with priceReqs under locker.
        /// </summary>
        private Dictionary<string, DepthRecord> priceRequestInstruments = new Dictionary<string, DepthRecord>();
        /// <summary>
        /// Reverse index from instrument to the MDReqID of its single venue subscription. A second
        /// framework subscribe for the same instrument finds it here and only updates flags, with
        /// no new MarketDataRequest sent.
        /// </summary>
        private Dictionary<Instrument, string> priceReqs = new Dictionary<Instrument, string>();
        /// <summary>
        /// Guards both price dictionaries, which are read on QuickFIX receive threads and written
        /// from OnSend and the logout and reject handlers.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Holds the pending account-report request ids and the per-account books built from "BP"
        /// replies. Every access in this class locks on this object itself, not on locker.
        /// </summary>
        private SessionState sessionState = new SessionState();
		
        public FixGatewayApplication()
            : base()
        {
        }

        /// <summary>
        /// The base builds the admin message first. Then, for Logon only, a RawData field is set to
        /// the password of the session logging on, read from the provider cast to TTFIX.
        /// </summary>
        public override void toAdmin(QuickFix.Message o, QuickFix.SessionID aa)
        {
            base.toAdmin(o, aa);
            // Tag 35 is the header's MsgType.
            string messageType = o.getHeader().getString(35);
            if (messageType == QuickFix.MsgType.Logon)
            {
                TTFIX ttfix = (TTFIX)this.provider;
                if (IsPriceSession(aa))
                {
                    o.setField(new QuickFix.RawData(ttfix.PricePassword));
                }
                if (IsOrderSession(aa))
                {
                    o.setField(new QuickFix.RawData(ttfix.OrderPassword));
                }
            }
        }

        /// <summary>
        /// Messages of type "BP" go straight to OnAccountReport and return early, so the base
        /// fromApp handling is skipped for them.
        /// </summary>
        public override void fromApp(QuickFix.Message o, QuickFix.SessionID aa)
        {
            string messageType = o.getHeader().getString(35);
            if (messageType == "BP")
            {
                OnAccountReport(o);
                return;
            }
            base.fromApp(o, aa);
        }

        /// <summary>
        /// After the base logon handling, an order-session logon opens an account report
        /// subscription. The id is added to the pending set before the request is sent, so a reply
        /// that arrives at once is not discarded as unknown by OnAccountReport.
        /// </summary>
        public override void onLogon(QuickFix.SessionID o)
        {
            base.onLogon(o);

            if (IsOrderSession(o))
            {
                // A local timestamp to the millisecond serves as the request id. OnAccountReport
                // accepts replies only when they echo an id held in the pending set.
                string reqId = DateTime.Now.ToString("yyyyMMdd-HH:mm:ss.fff");
                lock (sessionState)
                {
                    sessionState.PendingIds().Add(reqId);
                }
                QuickFix42.Message message = new QuickFix42.Message();
                message.getHeader().setString(35, "BO");
                message.setString(16710, reqId);  // AccountReportReqID
                message.setInt(16724, 0); // ReportFinished (NO)
                message.setChar(263, '1'); // SubscriptionRequestType
                // Sent through orderSessionID, not through the session id passed to this callback.
                QuickFix.Session.sendToTarget(message, orderSessionID);
            }
        }

        /// <summary>
        /// On price logout, all subscription bookkeeping is dropped. After reconnecting, the next
        /// framework subscribe for any instrument finds no entry and sends a fresh
        /// MarketDataRequest. On order logout, sessionState.Reset runs under the same lock used
        /// everywhere else.
        /// </summary>
        public override void onLogout(QuickFix.SessionID o)
        {
            base.onLogout(o);

            if (IsPriceSession(o))
            {
                lock (locker)
                {
                    priceRequestInstruments.Clear();
                    priceReqs.Clear();
                }
            }
            if (IsOrderSession(o))
            {
                lock (sessionState)
                {
                    sessionState.Reset();
                }
            }
        }

        // Market Data

        protected override void OnSend(FIXMarketDataRequest o)
        {
            // Only the first MDEntryType group decides the kind. TRADE sets trades, while BID or
            // OFFER set quotes when MarketDepth is 1 and level2 otherwise. With no groups, all
            // three flags stay false, and a subscribe still registers and requests the instrument
            // but forwards no trades or quotes. Example: groups BID then TRADE with depth 1 set
            // only quotes, because the TRADE group is never read.
            bool trades = false;
            bool quotes = false;
            bool level2 = false;

            // --- Get params from Drametix message ------------

            if (o.NoMDEntryTypes > 0)
            {
                switch (o.GetMDEntryTypesGroup(0).MDEntryType)
                {
                    case QuickFix.MDEntryType.TRADE:
                        trades = true;
                        break;
                    case QuickFix.MDEntryType.BID:
                    case QuickFix.MDEntryType.OFFER:
                        if (o.MarketDepth == 1)
                            quotes = true;
                        else
                            level2 = true;
                        break;
                }
            }

            // ---------------------------------------------

            for (int i = 0; i < o.NoRelatedSym; i++)
            {
                // The instrument found by symbol is the key into priceReqs, so different requests
                // for one instrument share a single venue subscription.
                Instrument instrument = InstrumentManager.Instruments[o.GetRelatedSymGroup(i).Symbol];
                
                TradeDetails info = GetInstrumentInfo(instrument);

                DepthRecord requestInfo = null;
                string reqId = null;

                // exists is true only when both dictionaries have an entry. An instrument with a
                // request id but no record is treated as not yet requested.
                bool exists;
                lock (locker)
                {
                    exists = priceReqs.TryGetValue(instrument, out reqId);
                    if (exists)
                        exists = priceRequestInstruments.TryGetValue(reqId, out requestInfo);
                }

                // Any other SubscriptionRequestType matches no case and changes nothing.
                switch (o.SubscriptionRequestType) // 1 = Subscribe; 2 = Unsubscribe; 
                {
                    // A subscribe only turns flags on, adding them to the existing record.
                    // Example: an instrument already quoted that gets a trades request keeps
                    // Quotes and gains Trades, and no message goes to the venue.
                    case QuickFix.SubscriptionRequestType.SNAPSHOT_PLUS_UPDATES:
                        // First request for instrument
                        if (!exists)
                        {
                            // The record is given info.Fee(), the factor parsed by
                            // GetInstrumentInfo from the third part of the provider symbol.
                            requestInfo = new DepthRecord(instrument, info.Fee());
                        }

                        if (trades)
                        {
                            requestInfo.Trades = true;
                        }

                        if (quotes)
                        {
                            requestInfo.Quotes = true;
                        }

                        if (level2)
                        {
                            requestInfo.Level2 = true;
                        }

                        if (!exists)
                        {
                            // The framework's MDReqID is reused as the venue MDReqID. This is why
                            // incoming market data messages can be looked up by their own MDReqID.
                            reqId = o.MDReqID;

                            // Registered before sending, so a snapshot that comes back quickly
                            // already finds its record.
                            lock (locker)
                            {
                                priceRequestInstruments.Add(reqId, requestInfo);
                                priceReqs.Add(instrument, reqId);
                            }

                            // The venue is always asked for an aggregated book of depth 10 with
                            // incremental updates, covering bids, offers and trades, whatever
                            // subset the framework wanted. The record's flags filter what
                            // OnDataObjectReceived forwards.
                            QuickFix42.MarketDataRequest mdr = new QuickFix42.MarketDataRequest();
                            mdr.set(new QuickFix.MDReqID(o.MDReqID));
                            mdr.set(new QuickFix.SubscriptionRequestType(QuickFix.SubscriptionRequestType.SNAPSHOT_PLUS_UPDATES));
                            mdr.set(new QuickFix.MarketDepth(10));
                            mdr.set(new QuickFix.MDUpdateType(QuickFix.MDUpdateType.INCREMENTAL_REFRESH));
                            mdr.set(new QuickFix.AggregatedBook(true));
                            
                            foreach (char c in new char[] { QuickFix.MDEntryType.BID, QuickFix.MDEntryType.OFFER, QuickFix.MDEntryType.TRADE })
                            {
                                QuickFix42.MarketDataRequest.NoMDEntryTypes entryType = new QuickFix42.MarketDataRequest.NoMDEntryTypes();
                                entryType.set(new QuickFix.MDEntryType(c));
                                mdr.addGroup(entryType);
                                entryType.Dispose();
                            }

                            QuickFix42.MarketDataRequest.NoRelatedSym symbol = new QuickFix42.MarketDataRequest.NoRelatedSym();
                            // Symbol, SecurityID and SecurityExchange come from GetInstrumentInfo.
                            // A non-empty part in the provider symbol string therefore takes the
                            // place of the instrument's own Symbol or SecurityID.
                            symbol.set(new QuickFix.Symbol(info.Symbol()));
                            symbol.set(new QuickFix.SecurityID(info.Note()));
                            symbol.set(new QuickFix.SecurityExchange(info.Venue()));

                            mdr.addGroup(symbol);
                            symbol.Dispose();

                            QuickFix.Session.sendToTarget(mdr, priceSessionID);
                        }
                        break;
                        
                    // An unsubscribe turns off only the flags this request names, and the venue
                    // subscription is cancelled only once all three are false. Example: a record
                    // with trades and quotes that gets a quotes unsubscribe keeps Trades true and
                    // sends nothing. Unsubscribing an instrument that has no record does nothing.
                    case QuickFix.SubscriptionRequestType.DISABLE_PREVIOUS_SNAPSHOT_PLUS_UPDATE_REQUEST:
                        // instrument was found, so was requested before
                        if (exists)
                        {
                            if (trades)
                            {
                                requestInfo.Trades = false;
                            }
                            if (quotes)
                            {
                                requestInfo.Quotes = false;
                            }
                            if (level2)
                            {
                                requestInfo.Level2 = false;
                            }

                            // instrument requested for nothing so lets unsubscribe
                            if (!requestInfo.Trades && !requestInfo.Quotes && !requestInfo.Level2)
                            {
                                QuickFix42.MarketDataRequest mdr = new QuickFix42.MarketDataRequest();
                                // Uses the stored reqId from priceReqs, not the incoming MDReqID,
                                // so the cancel carries the id the venue was given at subscribe
                                // time.
                                mdr.set(new QuickFix.MDReqID(reqId));
                                mdr.set(new QuickFix.SubscriptionRequestType(QuickFix.SubscriptionRequestType.DISABLE_PREVIOUS_SNAPSHOT_PLUS_UPDATE_REQUEST));
                                mdr.set(new QuickFix.MarketDepth(10));
                                mdr.set(new QuickFix.MDUpdateType(QuickFix.MDUpdateType.INCREMENTAL_REFRESH));
                                mdr.set(new QuickFix.AggregatedBook(true));

                                foreach (char c in new char[] { QuickFix.MDEntryType.BID, QuickFix.MDEntryType.OFFER, QuickFix.MDEntryType.TRADE })
                                {
                                    QuickFix42.MarketDataRequest.NoMDEntryTypes entryType = new QuickFix42.MarketDataRequest.NoMDEntryTypes();
                                    entryType.set(new QuickFix.MDEntryType(c));
                                    mdr.addGroup(entryType);
                                    entryType.Dispose();
                                }

                                QuickFix42.MarketDataRequest.NoRelatedSym symbol = new QuickFix42.MarketDataRequest.NoRelatedSym();
                                symbol.set(new QuickFix.Symbol(info.Symbol()));
                                symbol.set(new QuickFix.SecurityID(info.Note()));
                                symbol.set(new QuickFix.SecurityExchange(info.Venue()));

                                mdr.addGroup(symbol);
                                symbol.Dispose();

                                QuickFix.Session.sendToTarget(mdr, priceSessionID);

                                // The bookkeeping is removed after the cancel is sent. Any later
                                // message with this MDReqID then finds no record, and the handlers
                                // ignore it.
                                lock (locker)
                                {
                                    priceRequestInstruments.Remove(reqId);
                                    priceReqs.Remove(instrument);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A reject for an unknown MDReqID is ignored. For a known one, the instrument is unlinked
        /// from priceReqs while its record stays keyed by reqId, so a later subscribe for the
        /// instrument builds a new record and request. The reject is forwarded as a framework
        /// MarketDataRequestReject, with a missing Text sent as an empty string, and an error is
        /// logged naming the instrument.
        /// </summary>
        public override void onMessage(QuickFix42.MarketDataRequestReject o, QuickFix.SessionID aa)
        {
            string reqId = o.getMDReqID().getValue();
            DepthRecord requestInfo;

            bool exists;
            lock (locker)
            {
                exists = priceRequestInstruments.TryGetValue(reqId, out requestInfo);
                if (exists)
                    priceReqs.Remove((DrameTix.Instruments.Instrument)requestInfo.Instrument);
            }

            if (exists)
            {
                string text = o.isSetText() ? o.getText().getValue() : String.Empty;
                DrameTix.FIX.MarketDataRequestReject response = new DrameTix.FIX.MarketDataRequestReject();
                response.MDReqID = reqId;
                response.Text = text;
                
                OnMarketDataRequestReject(response);
                OnError("Unsubcription for {0} instrument, failed with this reason: {1}", requestInfo.Instrument, text);
            }
        }

        /// <summary>
        /// A full snapshot resets the record's book and loads every entry as a NEW action with
        /// position -1. It then raises the two empty markers and the resulting data objects.
        /// QuickFIX repeating groups are 1-based, so the loop runs from 1 to NoMDEntries inclusive.
        /// </summary>
        public override void onMessage(QuickFix42.MarketDataSnapshotFullRefresh o, QuickFix.SessionID aa)
        {
            string reqId = o.getMDReqID().getValue();
            DepthRecord requestInfo;

            bool exists;
            lock (locker)
            {
                exists = priceRequestInstruments.TryGetValue(reqId, out requestInfo);
            }

            if (exists)
            {
                requestInfo.Depth().Reset();

                for (int i = 1; i <= o.getNoMDEntries().getValue(); i++)
                {
                    QuickFix42.MarketDataSnapshotFullRefresh.NoMDEntries mde = new QuickFix42.MarketDataSnapshotFullRefresh.NoMDEntries();
                    o.getGroup((uint)i, mde);
                    // Sizes are cast from double to int, which truncates: a size of 2.7 arrives as
                    // 2. Prices are passed on as they came, with no scaling factor applied here.
                    requestInfo.Depth().AddEntry(QuickFix.MDUpdateAction.NEW, mde.getMDEntryType().getValue(), -1, (Price2)mde.getMDEntryPx().getValue(), (int)mde.getMDEntrySize().getValue());
                    mde.Dispose();
                }

                IDataObject[] list = requestInfo.Depth().GetDataObjects();
                // Raised before the list, so the empty BID and ASK updates come ahead of the
                // snapshot's levels for this instrument.
                OnNewEmptyMarketDepth(requestInfo);
                OnDataObjectReceived(requestInfo, list);
            }
        }
        
        /// <summary>
        /// The record's book is reset here too, and each entry then applies its own update action.
        /// A missing position, price or size is passed as -1. Unlike the snapshot, no empty BID and
        /// ASK markers are raised.
        /// </summary>
        public override void onMessage(QuickFix42.MarketDataIncrementalRefresh o, QuickFix.SessionID aa)
        {
            string reqId = o.getMDReqID().getValue();
            DepthRecord requestInfo;

            bool exists;
            lock (locker)
            {
                exists = priceRequestInstruments.TryGetValue(reqId, out requestInfo);
            }

            if (exists)
            {
                requestInfo.Depth().Reset();

                for (int i = 1; i <= o.getNoMDEntries().getValue(); i++)
                {
                    QuickFix42.MarketDataIncrementalRefresh.NoMDEntries mde = new QuickFix42.MarketDataIncrementalRefresh.NoMDEntries();
                    o.getGroup((uint)i, mde);

                    // Converts FIX's 1-based MDEntryPositionNo to a 0-based position: position 3
                    // becomes index 2. -1 marks an absent position, as in the snapshot.
                    int pos = mde.isSetMDEntryPositionNo() ? mde.getMDEntryPositionNo().getValue() - 1 : -1;
                    double price = mde.isSetMDEntryPx() ? mde.getMDEntryPx().getValue() : -1;
                    int size = mde.isSetMDEntrySize() ? (int)mde.getMDEntrySize().getValue() : -1;
                    requestInfo.Depth().AddEntry(mde.getMDUpdateAction().getValue(), mde.getMDEntryType().getValue(), pos, (Price2)price, size);
                    mde.Dispose();
                }

                IDataObject[] list = requestInfo.Depth().GetDataObjects();
                OnDataObjectReceived(requestInfo, list);
            }
        }

        /// <summary>
        /// Raises one BID and one ASK MarketDepth built with an empty string and -1 values, both
        /// stamped with Clock.Now.
        /// </summary>
        private void OnNewEmptyMarketDepth(DepthRecord info)
        {
            // Add BID empty entry
            OnNewMarketDepth(info.Instrument, new DrameTix.Data.MarketDepth(Clock.Now, String.Empty, -1, MDOperation.UPDATE, MDSide.BID, -1, -1));
            // Add ASK empty entry
            OnNewMarketDepth(info.Instrument, new DrameTix.Data.MarketDepth(Clock.Now, String.Empty, -1, MDOperation.UPDATE, MDSide.ASK, -1, -1));
        }

        /// <summary>
        /// Every object in one batch gets the same Clock.Now timestamp, replacing any time it
        /// carried. Trades and quotes are raised only when the record asks for them. MarketDepth
        /// objects are always raised, whatever the level2 flag.
        /// </summary>
        private void OnDataObjectReceived(DepthRecord info, IDataObject[] list)
        {
            DateTime dateTime = Clock.Now;
            foreach (IDataObject o in list)
            {
                o.DateTime = dateTime;

                // Raise event
                if (o is Trade && info.Trades)
                    OnNewTrade(info.Instrument, (Trade)o);
                if (o is Quote && info.Quotes)
                    OnNewQuote(info.Instrument, (Quote)o);
                if (o is DrameTix.Data.MarketDepth)
                    OnNewMarketDepth(info.Instrument, (DrameTix.Data.MarketDepth)o);
            }
        }
		
		// Trading

		protected override void OnSend(DrameTix.FIX.NewOrderSingle o)
		{
			// Builds a QuickFix42 NewOrderSingle. The instrument identity comes from
			// GetInstrumentInfo, optional fields are copied only when the framework order contains
			// them, prices are divided by the instrument's factor, and the venue's execution
			// options fill gaps last.
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];
			TradeDetails info = GetInstrumentInfo(instrument);

			QuickFix42.NewOrderSingle message = new QuickFix42.NewOrderSingle();
			message.set( new QuickFix.ClOrdID( o.ClOrdID));

            if (o.ContainsField(FIXFieldTag.TransactTime))
                message.set(new QuickFix.TransactTime(o.TransactTime)); 

            message.set(new QuickFix.SecurityExchange(info.Venue()));
            message.set(new QuickFix.SecurityID(info.Note()));
            message.set(new QuickFix.Symbol(info.Symbol()));

            if (o.ContainsField(FIXFieldTag.Account))
				message.set( new QuickFix.Account( o.Account));
            
            if (o.ContainsField(FIXFieldTag.ClearingAccount))
            {
                message.set(new QuickFix.ClearingAccount(o.ClearingAccount));
            }

            // Custom numeric tags are copied as strings, unchanged, only when present. Their
            // meaning is not read here.
            if (o.ContainsField(16102))
            {
                message.setString(16102, o.GetStringValue(16102));
            }

            if (o.ContainsField(16103))
            {
                message.setString(16103, o.GetStringValue(16103));
            }

            if (o.ContainsField(FIXFieldTag.Rule80A))
				message.set( new QuickFix.Rule80A( o.Rule80A));
            
            if (o.ContainsField(FIXFieldTag.CustomerOrFirm))
            {
                message.set(new QuickFix.CustomerOrFirm(o.CustomerOrFirm));
            }

            if (o.ContainsField(18205))
                message.setString(18205, o.GetStringValue(18205));

            if (o.ContainsField(18220))
                message.setString(18220, o.GetStringValue(18220));

            if (o.ContainsField(FIXFieldTag.ExecInst))
				message.set( new QuickFix.ExecInst( o.ExecInst));

            if (o.ContainsField(FIXFieldTag.HandlInst))
				message.set( new QuickFix.HandlInst( o.HandlInst));

            // Adds Price and/or StopPx only for order types that use them, each divided by
            // info.Fee().
            SetPriceAndStop(o, message, info.Fee());

            message.set( new QuickFix.OrderQty( o.OrderQty));
            
            if (o.ContainsField(FIXFieldTag.MinQty))
                message.set( new QuickFix.MinQty( o.MinQty));

            if (o.ContainsField(FIXFieldTag.MaxShow))
				message.set( new QuickFix.MaxShow( o.MaxShow));

			// Side and OrdType are read with no ContainsField check, unlike the optional fields
			// around them.
			message.set( new QuickFix.Side( o.GetCharValue(FIXFieldTag.Side)));
			message.set( new QuickFix.OrdType( o.GetCharValue(FIXFieldTag.OrdType)));

            if (o.ContainsField(FIXFieldTag.OpenClose))
                message.set( new QuickFix.OpenClose( o.GetCharValue(FIXFieldTag.OpenClose)));

            if (o.ContainsField(FIXFieldTag.TimeInForce))
                message.set( new QuickFix.TimeInForce( o.GetCharValue(FIXFieldTag.TimeInForce)));

            // ExpireTime goes out in ExpireDate as text with a millisecond time.
            // onMessage(ExecutionReport) parses ExpireDate back with the same pattern.
            if (o.ContainsField(FIXFieldTag.ExpireTime))
                message.set(new QuickFix.ExpireDate(o.ExpireTime.ToString("yyyyMMdd-HH:mm:ss.fff")));

            if (o.ContainsField(11028))
                message.setChar(11028, o.GetCharValue(11028));
            if (o.ContainsField(16142))
                message.setString(16142, o.GetStringValue(16142));

            if (o.ContainsField(18203))
                message.setString(18203, o.GetStringValue(18203));
            if (o.ContainsField(16104))
                message.setString(16104, o.GetStringValue(16104));

            
            // Execution options for the instrument's venue are added last and only for tags not
            // yet set, so every field copied from the order wins over these defaults. Fields whose
            // FIXType is not STRING, CHAR, INT or DOUBLE are skipped. A venue with no group adds
            // nothing.
            TTFIX ttfix = (TTFIX)this.provider;
            ExecutionOptionsGroup group = ttfix.ExecutionOptions.GetGroup(info.Venue());
            if (group != null)
            {
                foreach (FIXField field in group.Fields)
                {
                    // Add execution options field only if it not contains
                    int tag = field.Tag;
                    if (message.isSetField(tag))
                        continue;
                    switch (field.FIXType)
                    {
                        case FIXType.STRING:
                            message.setString(tag, ((FIXStringField)field).Value);
                            break;
                        case FIXType.CHAR:
                            message.setChar(tag, ((FIXCharField)field).Value);
                            break;
                        case FIXType.INT:
                            message.setInt(tag, ((FIXIntField)field).Value);
                            break;
                        case FIXType.DOUBLE:
                            message.setDouble(tag, ((FIXDoubleField)field).Value);
                            break;
                    }
                }
            }
            QuickFix.Session.sendToTarget(message, orderSessionID);
		}
		
		/// <summary>
		/// A cancel needs only ClOrdID. OrderID, OrigClOrdID and two custom tags are copied when
		/// present, no instrument or price fields are added, and it is sent on the order session.
		/// </summary>
		protected override void OnSend(DrameTix.FIX.OrderCancelRequest o)
		{
			QuickFix42.OrderCancelRequest message = new QuickFix42.OrderCancelRequest();
            message.set( new QuickFix.ClOrdID( o.ClOrdID));

            if (o.ContainsField(FIXFieldTag.OrderID))
                message.set( new QuickFix.OrderID( o.OrderID));

            if (o.ContainsField(FIXFieldTag.OrigClOrdID))
                message.set( new QuickFix.OrigClOrdID( o.OrigClOrdID));

            if (o.ContainsField(11028))
                message.setChar(11028, o.GetCharValue(11028));

            if (o.ContainsField(16142))
                message.setString(16142, o.GetStringValue(16142));
            
			QuickFix.Session.sendToTarget( message, orderSessionID);
		}
		
        /// <summary>
        /// Mirrors the NewOrderSingle mapping, with the same instrument identity and price
        /// division. ClearingAccount is copied through setString, and OpenClose, several custom
        /// tags and the venue execution options are not added here.
        /// </summary>
        protected override void OnSend(DrameTix.FIX.OrderCancelReplaceRequest o)
        {
            Instrument instrument = InstrumentManager.Instruments[o.Symbol];
            TradeDetails info = GetInstrumentInfo(instrument);

            QuickFix42.OrderCancelReplaceRequest message = new QuickFix42.OrderCancelReplaceRequest();
            if (o.ContainsField(FIXFieldTag.OrigClOrdID))
                message.set( new QuickFix.OrigClOrdID( o.OrigClOrdID));
			message.set( new QuickFix.ClOrdID( o.ClOrdID));
            
            if (o.ContainsField(FIXFieldTag.OrderID))
                message.set( new QuickFix.OrderID( o.OrderID));

            if (o.ContainsField(FIXFieldTag.TransactTime))
                message.set( new QuickFix.TransactTime( o.TransactTime));

            message.set( new QuickFix.SecurityExchange( info.Venue()));
            message.set( new QuickFix.SecurityID( info.Note()));
            message.set( new QuickFix.Symbol( info.Symbol()));

            if (o.ContainsField(FIXFieldTag.Account))
                message.set( new QuickFix.Account( o.Account));

            if (o.ContainsField(FIXFieldTag.ClearingAccount))
                message.setString(FIXFieldTag.ClearingAccount, o.GetStringValue(FIXFieldTag.ClearingAccount));

            if (o.ContainsField(16102))
                message.setString(16102, o.GetStringValue(16102));

            if (o.ContainsField(16103))
                message.setString(16103, o.GetStringValue(16103));

            if (o.ContainsField(FIXFieldTag.Rule80A))
                message.set( new QuickFix.Rule80A( o.Rule80A));

            if (o.ContainsField(FIXFieldTag.CustomerOrFirm))
                message.set( new QuickFix.CustomerOrFirm( o.CustomerOrFirm));

            if (o.ContainsField(18205))
                message.setString(18205, o.GetStringValue(18205));

            if (o.ContainsField(FIXFieldTag.ExecInst))
                message.set( new QuickFix.ExecInst( o.ExecInst));

            if (o.ContainsField(FIXFieldTag.HandlInst))
                message.set( new QuickFix.HandlInst( o.HandlInst));

            SetPriceAndStop(o, message, info.Fee());

            message.set( new QuickFix.OrderQty( o.OrderQty));

            if (o.ContainsField(FIXFieldTag.MinQty))
                message.set( new QuickFix.MinQty( o.MinQty));

            if (o.ContainsField(FIXFieldTag.MaxShow))
                message.set( new QuickFix.MaxShow( o.MaxShow));

            message.set( new QuickFix.Side( o.GetCharValue(FIXFieldTag.Side)));

            if (o.ContainsField(FIXFieldTag.TimeInForce))
                message.set( new QuickFix.TimeInForce( o.GetCharValue(FIXFieldTag.TimeInForce)));

            if (o.ContainsField(FIXFieldTag.ExpireTime))
                message.set( new QuickFix.ExpireDate( o.ExpireTime.ToString("yyyyMMdd-HH:mm:ss.fff")));

            if (o.ContainsField(11028))
                message.setChar(11028, o.GetCharValue(11028));

            if (o.ContainsField(16142))
                message.setString(16142, o.GetStringValue(16142));

            message.set( new QuickFix.OrdType( o.GetCharValue(FIXFieldTag.OrdType)));

            if (o.ContainsField(18203))
                message.setString(18203, o.GetStringValue(18203));

            QuickFix.Session.sendToTarget( message, orderSessionID);
        }

        /// <summary>
        /// Leg reports with MultiLegReportingType '2' are dropped; other values are copied into the
        /// report. ExecID, OrderID, ExecType, OrdStatus, LeavesQty, CumQty and ExecTransType are
        /// read with no isSet check, so QuickFIX throws FieldNotFound if one is missing.
        /// </summary>
        public override void onMessage( QuickFix42.ExecutionReport o, QuickFix.SessionID aa)
        {
            // individual leg of a multileg security
            if (o.isSetMultiLegReportingType() && o.getMultiLegReportingType().getValue() == '2')
            {
                return;
            }
            FIXExecutionReport report = new DrameTix.FIX.ExecutionReport();
            report.ExecID = o.getExecID().getValue();
            report.OrderID = o.getOrderID().getValue();
            
            if (o.isSetSecondaryOrderID())
                report.SecondaryOrderID = o.getSecondaryOrderID().getValue();
            
            if (o.isSetClOrdID())
                report.ClOrdID = o.getClOrdID().getValue();
            
            report.ExecType = o.getExecType().getValue();
            
            if (o.isSetOrigClOrdID())
                report.OrigClOrdID = o.getOrigClOrdID().getValue();

            // Pending-cancel and canceled reports without OrigClOrdID take ClOrdID as OrigClOrdID.
            // This gives the order lookup below, which uses OrigClOrdID for these types, a key to
            // find.
            if (report.ExecType == QuickFix.ExecType.PENDING_CANCEL || report.ExecType == QuickFix.ExecType.CANCELED)
            {
                if (!report.ContainsField(FIXFieldTag.OrigClOrdID))
                    report.OrigClOrdID = report.ClOrdID;
            }
            
            if (o.isSetOrdRejReason())
                report.OrdRejReason = o.getOrdRejReason().getValue();
            
            // The FIX 4.2 LastShares field is stored as the framework's LastQty.
            if (o.isSetLastShares())
                report.LastQty = o.getLastShares().getValue();

            if (o.isSetMultiLegReportingType())
                report.MultiLegReportingType = o.getMultiLegReportingType().getValue();
            
            report.OrdStatus = o.getOrdStatus().getValue();
            report.LeavesQty = o.getLeavesQty().getValue();
            report.CumQty = o.getCumQty().getValue();
            
            if (o.isSetText())
                report.Text = o.getText().getValue();
            
            report.ExecTransType = o.getExecTransType().getValue();
            if (o.isSetSymbol())
                report.Symbol = o.getSymbol().getValue();
            
            if (o.isSetSecurityType())
                report.SecurityType = o.getSecurityType().getValue();
            
            if (o.isSetCurrency())
                report.Currency = o.getCurrency().getValue();
            
            if (o.isSetMaturityMonthYear())
                report.MaturityMonthYear = o.getMaturityMonthYear().getValue();
            
            if (o.isSetStrikePrice())
                report.StrikePrice = o.getStrikePrice().getValue();
            
            if (o.isSetOptAttribute())
                report.OptAttribute = o.getOptAttribute().getValue();
            
            if (o.isSetSecurityID())
                report.SecurityID = o.getSecurityID().getValue();

            if (o.isSetSecurityExchange())
                report.SecurityExchange = o.getSecurityExchange().getValue();

            if (o.isSetAccount())
                report.Account = o.getAccount().getValue();

            if (o.isSetPrice())
                report.Price = o.getPrice().getValue();
			
            if (o.isSetStopPx())
            	report.StopPx = o.getStopPx().getValue();
			
            if (o.isSetOrderQty())
            	report.OrderQty = o.getOrderQty().getValue();

            if (o.isSetMinQty())
                report.MinQty = o.getMinQty().getValue();

            if (o.isSetMaxShow())
                report.MaxShow = o.getMaxShow().getValue();

            if (o.isSetSide())
            	report.Side = o.getSide().getValue();
			
            if (o.isSetOrdType())
            	report.OrdType = o.getOrdType().getValue();
			
            if (o.isSetTimeInForce())
            	report.TimeInForce = o.getTimeInForce().getValue();

            if (o.isSetExpireDate())
            {
                DateTime dt;
                // Only this exact text pattern is accepted. An ExpireDate or TradeDate that fails
                // to parse is left unset, with no error.
                if (DateTime.TryParseExact(o.getExpireDate().getValue(), "yyyyMMdd-HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    report.ExpireTime = dt;
			}

		    if (o.isSetTradeDate())
			{
                DateTime dt;
                if (DateTime.TryParseExact(o.getTradeDate().getValue(), "yyyyMMdd-HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    report.TradeDate = dt;
            }

            if (o.isSetExecRestatementReason())
            	report.ExecRestatementReason = o.getExecRestatementReason().getValue();
			
            if (o.isSetLastPx())
            	report.LastPx = o.getLastPx().getValue();
			
            if (o.isSetAvgPx())
            	report.AvgPx = o.getAvgPx().getValue();

            // TransactTime is the local clock when the report arrives, not a time from the venue.
            report.TransactTime = Clock.Now;

			// Scale prices
            IOrder order;
            // Cancel, replace and their pending types find the order by OrigClOrdID, and all other
            // types use ClOrdID. If no order is found, prices are forwarded unscaled.
            switch (report.ExecType)
            {
                case QuickFix.ExecType.CANCELED:
                case QuickFix.ExecType.REPLACE:
                case QuickFix.ExecType.PENDING_CANCEL:
                case QuickFix.ExecType.PENDING_REPLACE:
                    order = OrderManager.Orders.All[report.OrigClOrdID];
                    break;
                default:
                    order = OrderManager.Orders.All[report.ClOrdID];
                    break;
            }

            if (order != null)
            {
                // Reverses SetPriceAndStop by multiplying each price that is present by the
                // instrument's factor. Example: with factor 0.01, a limit of 123.45 was sent as
                // 12345, and a fill reported at 12345 comes back as 123.45.
                decimal scalingFactor = GetInstrumentInfo(order.Instrument).Fee();
                if (report.ContainsField(FIXFieldTag.Price))
                    report.Price = (double)((Price2)report.Price * scalingFactor);
                if (report.ContainsField(FIXFieldTag.StopPx))
                    report.StopPx = (double)((Price2)report.StopPx * scalingFactor);
                if (report.ContainsField(FIXFieldTag.LastPx))
                    report.LastPx = (double)((Price2)report.LastPx * scalingFactor);
                if (report.ContainsField(FIXFieldTag.AvgPx))
                    report.AvgPx = (double)((Price2)report.AvgPx * scalingFactor);
            }

			OnExecutionReport((DrameTix.FIX.ExecutionReport)report);
		}
		
		/// <summary>
		/// Maps a cancel reject field by field. OrderID, ClOrdID, OrigClOrdID, OrdStatus,
		/// CxlRejResponseTo and CxlRejReason are required; the other fields are optional. No price
		/// scaling applies, and TransactTime is the local clock.
		/// </summary>
		public override void onMessage( QuickFix42.OrderCancelReject o, QuickFix.SessionID aa)
		{			
			FIXOrderCancelReject report = new DrameTix.FIX.OrderCancelReject();			
			
			report.TransactTime = Clock.Now;
            
			report.OrderID = o.getOrderID().getValue();
			
            report.ClOrdID = o.getClOrdID().getValue();
			report.OrigClOrdID = o.getOrigClOrdID().getValue();

			report.OrdStatus = o.getOrdStatus().getValue();
			report.CxlRejResponseTo = o.getCxlRejResponseTo().getValue();
			report.CxlRejReason = o.getCxlRejReason().getValue();
			if (o.isSetSecondaryOrderID())
				report.SecondaryOrderID = o.getSecondaryOrderID().getValue();
			
			if (o.isSetAccount())
				report.Account = o.getAccount().getValue();

			if (o.isSetText())
				report.Text = o.getText().getValue();

			OnOrderCancelReject((DrameTix.FIX.OrderCancelReject)report);
		}

        /// <summary>
        /// Handles "BP" account report replies, all under the sessionState lock. Replies whose id
        /// is not pending are ignored. A reply without Account files its positions under the
        /// literal name "Account", and the account's book is created the first time the account is
        /// seen.
        /// </summary>
        void OnAccountReport(QuickFix.Message message)
        {
            try
            {
                string reqId = message.getString(16710);

                lock (sessionState)
                {
                    if (sessionState.PendingIds().Contains(reqId))
                    {
                        string accountId = message.isSetField(FIXFieldTag.Account) ? message.getString(FIXFieldTag.Account) : "Account";

                        OrderBook positionHolder;
                        if (!sessionState.Sessions().TryGetValue(accountId, out positionHolder))
                        {
                            positionHolder = new OrderBook(accountId);
                            sessionState.Sessions().Add(accountId, positionHolder);
                        }

                        // ReportFinished must be 0 for the reply to be applied. Any other value
                        // leaves the book as it is, apart from having created it.
                        int finished = message.getInt(16724);

                        if (finished == 0)
                        {
                            int noReports = message.getInt(16727);
                            // A count of 0 from tag 16727 marks the state active at once, with no
                            // entries added.
                            if (noReports == 0)
                            {
                                sessionState.SetIsActive(true);
                            }
                            else
                            {
                                // Each reply counts toward RetryCount. While the state is not
                                // active, the count is compared with tag 16727's value to tell
                                // when the initial set of reports is complete.
                                sessionState.SetRetryCount(sessionState.RetryCount() + 1);

                                SecurityKey key = new SecurityKey(message);
                                double lastPx = message.getDouble(FIXFieldTag.LastPx);
                                int lastQty = message.getInt(FIXFieldTag.LastQty);

                                OrderEntry entry;
                                // Once active, a reply updates the entry with the same
                                // SecurityKey, adding it with 0 first if absent. SetWeight gets
                                // LastPx and SetStatus gets LastQty.
                                if (sessionState.IsActive())
                                {
                                    if (!positionHolder.Entries().TryGetValue(key, out entry))
                                        entry = AddPosition(positionHolder, message, 0);
                                    entry.SetWeight(lastPx);
                                    entry.SetStatus(lastQty);
                                }
                                else
                                {
                                    // Before activation, each reply adds a new entry built with
                                    // LastQty. Example: with 3 expected, the first three replies
                                    // each add an entry and the third turns the state active; a
                                    // fourth reply updates through the branch above.
                                    entry = AddPosition(positionHolder, message, lastQty);
                                    entry.SetWeight(lastPx);
                                    if (sessionState.RetryCount() == noReports)
                                        sessionState.SetIsActive(true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                // Any exception, including a missing field read by a get call, is logged and the
                // reply is dropped, with no change rolled back.
                OnError("Exception: {0}", ex); 
            }
        }

        private OrderEntry AddPosition(OrderBook holder, QuickFix.Message message, int open)
        {
            // Passes open to the OrderEntry constructor. OnAccountReport passes LastQty for the
            // initial reports and 0 for entries first seen after activation.
            OrderEntry pos8 = new OrderEntry(open);

            // SecurityExchange, SecurityType and Symbol are read without isSet checks.
            // MaturityMonthYear, PutOrCall and StrikePrice are stored only when present.
            pos8.Fields().SetExchange(message.getString(FIXFieldTag.SecurityExchange));
            pos8.Fields().SetSecurityType(message.getString(FIXFieldTag.SecurityType));
            pos8.Fields().SetSymbol(message.getString(FIXFieldTag.Symbol));

            if (message.isSetField(FIXFieldTag.MaturityMonthYear))
                pos8.Fields().SetMaturityDate(message.getString(FIXFieldTag.MaturityMonthYear));

            if (message.isSetField(FIXFieldTag.PutOrCall))
                pos8.Fields().SetPutOrCall(new Nullable<int>(message.getInt(FIXFieldTag.PutOrCall)));

            if (message.isSetField(FIXFieldTag.StrikePrice))
                pos8.Fields().SetStrike(new Nullable<double>(message.getDouble(FIXFieldTag.StrikePrice)));

            // Currency falls back to the framework configuration's DefaultCurrency when the
            // message has none.
            if (message.isSetField(FIXFieldTag.Currency))
                pos8.Fields().SetCurrency(message.getString(FIXFieldTag.Currency));
            else
                pos8.Fields().SetCurrency(DrameTix.Framework.Configuration.DefaultCurrency);

            // Stored under a SecurityKey built from the message, the same way OnAccountReport
            // builds the key it looks up.
            holder.Entries().Add(new SecurityKey(message), pos8);

            return pos8;
        }

        /// <summary>
        /// Copies every account book into info under the sessionState lock, making one
        /// BrokerAccount per book and one BrokerPosition per entry.
        /// </summary>
        internal void FillBrokerInfo(BrokerInfo info)
        {
            lock (sessionState)
            {
                foreach (OrderBook futures in sessionState.Sessions().Values)
                {
                    BrokerAccount account = new BrokerAccount(futures.SessionId());

                    info.Accounts.Add(account);

                    foreach (OrderEntry pos in futures.Entries().Values)
                    {
                        BrokerPosition brokerPosition = new BrokerPosition();
                        account.AddPosition(brokerPosition);

                        brokerPosition.SecurityExchange = pos.Fields().Exchange();
                        brokerPosition.SecurityType = pos.Fields().SecurityType();
                        brokerPosition.Symbol = pos.Fields().Symbol();

                        DateTime dt;                    
                        // MaturityDate is set only when the stored MaturityMonthYear text matches
                        // the full timestamp pattern; otherwise it stays unset.
                        if (DateTime.TryParseExact(pos.Fields().MaturityDate(), "yyyyMMdd-HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                            brokerPosition.MaturityDate = dt;

                        Nullable<int> i = pos.Fields().PutOrCall();
                        if (i != null)
                        {
                            // 0 maps to Put and 1 to Call. Any other value leaves PutOrCall unset.
                            switch (i.Value)
                            {
                                case 0:
                                    brokerPosition.PutOrCall = DrameTix.FIX.PutOrCall.Put;
                                    break;
                                case 1:
                                    brokerPosition.PutOrCall = DrameTix.FIX.PutOrCall.Call;
                                    break;
                            }
                        }
                        Nullable<double> d = pos.Fields().Strike();
                        if (d != null)
                        {
                            brokerPosition.Strike = d.Value;
                        }
                        brokerPosition.Currency = pos.Fields().Currency();

                        // Qty is Id() plus Status(). Positive quantities fill LongQty, negative
                        // ones fill ShortQty as a magnitude, and zero fills neither. Example: -5
                        // gives ShortQty 5.
                        brokerPosition.Qty = pos.Id() + pos.Status();
                        if (brokerPosition.Qty > 0)
                            brokerPosition.LongQty = brokerPosition.Qty;
                        else if (brokerPosition.Qty < 0)
                            brokerPosition.ShortQty = -brokerPosition.Qty;

                        // The entry's Weight is added as text under the custom field name "Utc".
                        brokerPosition.AddCustomField("Utc", pos.Weight().ToString());
                    }
                }
            }
        }
        

        protected override void OnSend(FIXSecurityDefinitionRequest o)
        {
            // SecurityReqID and SecurityRequestType are always set, and Symbol, SecurityType,
            // SecurityExchange and SecurityID only when present. The request goes on the price
            // session, not the order session.
            QuickFix42.SecurityDefinitionRequest message = new QuickFix42.SecurityDefinitionRequest();
            message.set(new QuickFix.SecurityReqID(o.SecurityReqID));
            message.set(new QuickFix.SecurityRequestType(o.SecurityRequestType));
            if (o.ContainsField(FIXFieldTag.Symbol))
            {
                message.set(new QuickFix.Symbol(o.Symbol));
            }
            if (o.ContainsField(FIXFieldTag.SecurityType))
            {
                message.set(new QuickFix.SecurityType(o.SecurityType));
            }
            if (o.ContainsField(FIXFieldTag.SecurityExchange))
            {
                message.set(new QuickFix.SecurityExchange(o.SecurityExchange));
            }
            if (o.ContainsField(FIXFieldTag.SecurityID))
            {
                message.set(new QuickFix.SecurityID(o.SecurityID));
            }
            QuickFix.Session.sendToTarget(message, priceSessionID);
        }

        public override void onMessage(QuickFix42.SecurityDefinition o, QuickFix.SessionID aa)
        {
            // SecurityResponseID, SecurityResponseType, Symbol, SecurityType, SecurityID,
            // SecurityExchange and TotalNumSecurities are read with no isSet check. The other
            // fields are copied only when present.
            FIXSecurityDefinition message = new DrameTix.FIX.FIXSecurityDefinition();
            message.SecurityReqID = o.getSecurityReqID().getValue();
            message.SecurityResponseID = o.getSecurityResponseID().getValue();
            message.SecurityResponseType = o.getSecurityResponseType().getValue();
            message.Symbol = o.getSymbol().getValue();
            message.SecurityType = o.getSecurityType().getValue();
            if (o.isSetCurrency())
            {
                message.Currency = o.getCurrency().getValue();
            }
            if (o.isSetMaturityMonthYear())
            {
                message.MaturityMonthYear = o.getMaturityMonthYear().getValue();
            }
            if (o.isSetPutOrCall())
            {
                message.PutOrCall = o.getPutOrCall().getValue();
            }
            if (o.isSetStrikePrice())
            {
                message.StrikePrice = o.getStrikePrice().getValue();
            }
            if (o.isSetMaturityDay())
            {
                message.MaturityDay = o.getMaturityDay().getValue();
            }
            if (o.isSetOptAttribute())
            {
                message.OptAttribute = o.getOptAttribute().getValue();
            }
            message.SecurityID = o.getSecurityID().getValue();
            message.SecurityExchange = o.getSecurityExchange().getValue();

            // QuickFIX groups are 1-based. Each related symbol must carry underlying symbol,
            // exchange, id and type, while Side and RatioQty are set only when present, through
            // the generic setters.
            for (int i = 1; i <= o.getNoRelatedSym().getValue(); i++)
            {
                QuickFix42.SecurityDefinition.NoRelatedSym group = new QuickFix42.SecurityDefinition.NoRelatedSym();
                o.getGroup((uint)i, group);
                FIXUnderlyingsGroup underlyingGroup = new FIXUnderlyingsGroup();
                underlyingGroup.UnderlyingSymbol = group.getUnderlyingSymbol().getValue();
                underlyingGroup.UnderlyingSecurityExchange = group.getUnderlyingSecurityExchange().getValue();
                underlyingGroup.UnderlyingSecurityID = group.getUnderlyingSecurityID().getValue();
                underlyingGroup.UnderlyingSecurityType = group.getUnderlyingSecurityType().getValue();
                if (group.isSetUnderlyingMaturityMonthYear())
                {
                    underlyingGroup.UnderlyingMaturityMonthYear = group.getUnderlyingMaturityMonthYear().getValue();
                }
                if (group.isSetUnderlyingStrikePrice())
                {
                    underlyingGroup.UnderlyingStrikePrice = group.getUnderlyingStrikePrice().getValue();
                }
                if (group.isSetUnderlyingOptAttribute())
                {
                    underlyingGroup.UnderlyingOptAttribute = group.getUnderlyingOptAttribute().getValue();
                }
                if (group.isSetSide())
                {
                    underlyingGroup.SetCharValue(FIXFieldTag.Side, group.getSide().getValue());
                }
                if (group.isSetRatioQty())
                {
                    underlyingGroup.SetDoubleValue(FIXFieldTag.RatioQty, group.getRatioQty().getValue());
                }
                message.AddGroup(underlyingGroup);
                group.Dispose();
            }
            

            // The venue's TotalNumSecurities is stored as TotNoRelatedSym.
            message.TotNoRelatedSym = o.getTotalNumSecurities().getValue();

            OnSecurityDefinition(message);
        }

        // Helpers
        private void SetPriceAndStop(FIXMessage o, QuickFix42.Message message, decimal scalingFactor)
        {
            // LIMIT, STOP_LIMIT and LIMIT_ON_CLOSE carry Price, and STOP, STOP_LIMIT and
            // MARKET_IF_TOUCHED carry StopPx, so STOP_LIMIT gets both. Other types such as MARKET
            // get neither. Example: a 123.45 limit with factor 0.01 goes out as 12345.
            char ordType = o.GetCharValue(FIXFieldTag.OrdType);
            switch (ordType)
            {
                case QuickFix.OrdType.LIMIT:
                case QuickFix.OrdType.STOP_LIMIT:
                case QuickFix.OrdType.LIMIT_ON_CLOSE:
                    // The division runs through Price2 and decimal before converting back to
                    // double.
                    message.setField(new QuickFix.Price((double)((Price2)o.GetDoubleValue(FIXFieldTag.Price) / scalingFactor)));
                    break;
            }

            switch (ordType)
            {
                case QuickFix.OrdType.STOP:
                case QuickFix.OrdType.STOP_LIMIT:
                case QuickFix.OrdType.MARKET_IF_TOUCHED:
                    message.setField(new QuickFix.StopPx((double)((Price2)o.GetDoubleValue(FIXFieldTag.StopPx) / scalingFactor)));
                    break;
            }
        }

        /// <summary>
        /// Builds the venue identity from the provider symbol, split on '|'. Part 0 is the symbol,
        /// part 1 the note and part 2 the factor, each trimmed. Example: "ABC | 123 | 0.01" gives
        /// symbol "ABC", note "123" and factor 0.01. The venue always comes from
        /// GetSecurityExchange.
        /// </summary>
        private TradeDetails GetInstrumentInfo(Instrument instrument)
        {
            TradeDetails info = new TradeDetails();

            string[] symbolParts = instrument.GetSymbol(provider.Name).Split('|');
            // Split always returns at least one element for a non-null string, so the whitespace
            // check is what chooses the FIXInstrument fallback.
            if (symbolParts.Length > 0 && !String.IsNullOrWhiteSpace(symbolParts[0]))
                info.SetSymbol(symbolParts[0].Trim());
            else
                info.SetSymbol(((FIXInstrument)instrument).Symbol);

            info.SetVenue(instrument.GetSecurityExchange(provider.Name));
            // An empty or missing second part falls back to the instrument's own SecurityID.
            if (symbolParts.Length > 1 && !String.IsNullOrWhiteSpace(symbolParts[1]))
                info.SetNote(symbolParts[1].Trim());
            else
                info.SetNote(((FIXInstrument)instrument).SecurityID);

            decimal scalingFactor;
            // Parsed with the invariant culture, so '.' is the decimal separator on any machine. A
            // zero or unparsable factor is not set, and TradeDetails keeps its own Fee value.
            if (symbolParts.Length > 2 && Decimal.TryParse(symbolParts[2].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out scalingFactor))
            {
                if (scalingFactor != 0)
                    info.SetFee(scalingFactor);
            }

            return info;
        }

    }
}
