/*
 * Bridges the trading framework's FIX request objects to a FIX 4.3 counterparty over two QuickFIX
 * sessions, one for prices and one for orders. The Send overloads turn framework requests into
 * QuickFIX messages and send them on the matching session. The onMessage overrides turn incoming
 * execution reports, cancel rejects and market data back into framework events through the
 * provider. Market data subscriptions share one feed per instrument: two dictionaries, guarded by
 * one lock, map request IDs to feeds and instruments to request IDs, and subscribe, unsubscribe,
 * reject and price-session logout keep them in step.
 */
using System;
using System.Collections.Generic;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using QuickFix43;
using QuickFix;
using DrameTix;
using DrameTix.Instruments;
using DrameTix.Data;
using MarketData;
using QuoteBuilding;
using Messages;
namespace Applications
{
    /// <summary>
    /// The inherited provider is cast to Integral for logon credentials and to QuickFIX43Provider
    /// for symbol and currency mapping and for emitting quotes, depth and errors.
    /// </summary>
    class FixTradingApplication : QuickFIX43CommonApplication
    {
        /// <summary>
        /// One feed per market data request ID sent to the counterparty; incoming refreshes and
        /// rejects are matched to a feed by this ID.
        /// </summary>
        private Dictionary<string, MarketDataFeed> feedsByRequestId;
        /// <summary>
        /// Reverse index that tells whether an instrument already has a feed; each value must also
        /// be a key in feedsByRequestId, so both maps are added to and removed from together.
        /// </summary>
        private Dictionary<Instrument, string> requestIdsByInstrument;
        /// <summary>
        /// Guards both dictionaries; incremental refresh holds it only for the lookup, so feed
        /// processing and emitting run outside it.
        /// </summary>
        private object syncRoot;
        internal FixTradingApplication(DrameTix.ID.Integral integral) : base(integral)
        {
            feedsByRequestId = new Dictionary<string, MarketDataFeed>();
            requestIdsByInstrument = new Dictionary<Instrument, string>();
            syncRoot = new object();
        }
        /// <summary>
        /// Adds credentials to outgoing Logon messages, choosing the price or order username and
        /// password by comparing the session ID; other admin messages pass through unchanged to the
        /// base handler.
        /// </summary>
        public override void toAdmin(QuickFix.Message message, SessionID sessionID)
        {
            if (message is QuickFix43.Logon)
            {
                DrameTix.ID.Integral integral = (DrameTix.ID.Integral)provider;
                if (SessionEquals(sessionID, priceSessionID))
                {
                    message.setField(new Username(integral.PriceUsername));
                    message.setField(new Password(integral.PricePassword));
                }
                if (SessionEquals(sessionID, orderSessionID))
                {
                    message.setField(new Username(integral.OrderUsername));
                    message.setField(new Password(integral.OrderPassword));
                }
            }
            base.toAdmin(message, sessionID);
        }
        public override void onLogout(SessionID sessionID)
        {
            // Only a price-session logout drops subscription state; after reconnecting, the next
            // subscribe for an instrument finds no entry and sends a fresh request. Order-session
            // logouts leave the maps untouched.
            if (SessionEquals(sessionID, priceSessionID))
            {
                lock (syncRoot)
                {
                    feedsByRequestId.Clear();
                    requestIdsByInstrument.Clear();
                }
            }
            base.onLogout(sessionID);
        }
        /// <summary>
        /// Reads only the first symbol and first entry type of the request. Entry type '0' or '1'
        /// (bid or offer in FIX) sets wantsQuotes when MarketDepth is 1 and wantsDepth otherwise;
        /// for example, MarketDepth 0 asks for depth. Any other entry type leaves both flags false.
        /// </summary>
        public override void Send(FIXMarketDataRequest request)
        {
            Instrument instrument = InstrumentManager.Instruments[request.GetRelatedSymGroup(0).Symbol];
            bool wantsQuotes = false;
            bool wantsDepth = false;
            switch (request.GetMDEntryTypesGroup(0).MDEntryType)
            {
                case '0':
                case '1':
                    if (request.MarketDepth == 1)
                    {
                        wantsQuotes = true;
                    }
                    else
                    {
                        wantsDepth = true;
                    }
                    break;
            }
            switch (request.SubscriptionRequestType)
            {
                // Subscribe: if the instrument already has a feed, only its flags are switched on
                // and nothing is sent, so the counterparty gets one request per instrument however
                // many callers subscribe.
                case '1':
                    {
                        string requestId;
                        lock (syncRoot)
                        {
                            if (requestIdsByInstrument.TryGetValue(instrument, out requestId))
                            {
                                var feed = feedsByRequestId[requestId];
                                if (wantsQuotes)
                                {
                                    feed.SetRunning(true);
                                }
                                if (wantsDepth)
                                {
                                    feed.SetSubscribed(true);
                                }
                                return;
                            }
                            // A new feed is keyed by this caller's MDReqID; later callers for the
                            // same instrument share it, and the unsubscribe that finally goes out
                            // carries this first ID.
                            requestId = request.MDReqID;
                            var newFeed = new MarketDataFeed(instrument, new QuoteBuilder());
                            newFeed.SetRunning(wantsQuotes);
                            newFeed.SetSubscribed(wantsDepth);
                            feedsByRequestId.Add(requestId, newFeed);
                            requestIdsByInstrument.Add(instrument, requestId);
                        }
                        // The outgoing request is top-of-book (MarketDepth 1), incremental
                        // (MDUpdateType 1), aggregated and for both bid and offer, whatever the
                        // caller asked for; quotes and depth are told apart locally by the feed
                        // flags when refreshes arrive.
                        var marketDataRequest = new QuickFix43.MarketDataRequest();
                        // Routing header fields are copied from the framework request.
                        marketDataRequest.getHeader().setField(new SenderSubID(((FIXMessage)request).SenderSubID));
                        marketDataRequest.getHeader().setField(new DeliverToCompID(((FIXMessage)request).DeliverToCompID));
                        marketDataRequest.setField(new MDReqID(requestId));
                        marketDataRequest.setField(new SubscriptionRequestType('1'));
                        marketDataRequest.setField(new QuickFix.MarketDepth(1));
                        marketDataRequest.setField(new MDUpdateType(1));
                        marketDataRequest.setField(new AggregatedBook(true));
                        QuickFix43.MarketDataRequest.NoRelatedSym noRelatedSym = new QuickFix43.MarketDataRequest.NoRelatedSym();
                        // The symbol is the instrument's alias for this provider's name; Product 4
                        // is the FIX code for currency.
                        noRelatedSym.set(new QuickFix.Symbol(instrument.GetSymbol(((QuickFIX43Provider)provider).Name)));
                        noRelatedSym.set(new QuickFix.Product(4));
                        marketDataRequest.addGroup(noRelatedSym);
                        noRelatedSym.Dispose();
                        char[] entryTypes = new char[]
						{
							'0',
							'1'
						};
                        // One NoMDEntryTypes group per entry type; each group object is disposed
                        // once added.
                        foreach (char entryType in entryTypes)
                        {
                            QuickFix43.MarketDataRequest.NoMDEntryTypes noMDEntryTypes = new QuickFix43.MarketDataRequest.NoMDEntryTypes();
                            noMDEntryTypes.set(new MDEntryType(entryType));
                            marketDataRequest.addGroup(noMDEntryTypes);
                            noMDEntryTypes.Dispose();
                        }
                        // The maps were updated under the lock before this send, so a refresh or
                        // reject that arrives quickly already finds the feed.
                        QuickFix.Session.sendToTarget(marketDataRequest, priceSessionID);
                        return;
                    }
                // Unsubscribe clears only the flag selected by the caller's entry type and depth.
                // Example: a feed running quotes and subscribed to depth gets an unsubscribe with
                // MarketDepth 1; only the running flag goes false, the feed stays and nothing is
                // sent. A later one with MarketDepth 0 clears the other flag, both are false, the
                // maps drop the feed and a request type '2' goes out with the stored ID.
                case '2':
                    {
                        string requestId;
                        lock (syncRoot)
                        {
                            if (requestIdsByInstrument.TryGetValue(instrument, out requestId))
                            {
                                var feed = feedsByRequestId[requestId];
                                if (wantsQuotes)
                                {
                                    feed.SetRunning(false);
                                }
                                if (wantsDepth)
                                {
                                    feed.SetSubscribed(false);
                                }
                                if (!feed.IsRunning() && !feed.IsSubscribed())
                                {
                                    feedsByRequestId.Remove(requestId);
                                    requestIdsByInstrument.Remove(instrument);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // No feed for this instrument, so there is nothing to cancel and
                                // nothing is sent.
                                return;
                            }
                        }
                        // Built the same way as the subscribe message except for
                        // SubscriptionRequestType '2', which in FIX disables a previous
                        // subscription.
                        var marketDataRequest = new QuickFix43.MarketDataRequest();
                        marketDataRequest.getHeader().setField(new SenderSubID(((FIXMessage)request).SenderSubID));
                        marketDataRequest.getHeader().setField(new DeliverToCompID(((FIXMessage)request).DeliverToCompID));
                        marketDataRequest.setField(new MDReqID(requestId));
                        marketDataRequest.setField(new SubscriptionRequestType('2'));
                        marketDataRequest.setField(new QuickFix.MarketDepth(1));
                        marketDataRequest.setField(new MDUpdateType(1));
                        marketDataRequest.setField(new AggregatedBook(true));
                        QuickFix43.MarketDataRequest.NoRelatedSym noRelatedSym = new QuickFix43.MarketDataRequest.NoRelatedSym();
                        noRelatedSym.set(new QuickFix.Symbol(instrument.GetSymbol(((QuickFIX43Provider)provider).Name)));
                        noRelatedSym.set(new QuickFix.Product(4));
                        marketDataRequest.addGroup(noRelatedSym);
                        noRelatedSym.Dispose();
                        char[] entryTypes = new char[]
						{
							'0',
							'1'
						};
                        foreach (char entryType in entryTypes)
                        {
                            QuickFix43.MarketDataRequest.NoMDEntryTypes noMDEntryTypes = new QuickFix43.MarketDataRequest.NoMDEntryTypes();
                            noMDEntryTypes.set(new MDEntryType(entryType));
                            marketDataRequest.addGroup(noMDEntryTypes);
                            noMDEntryTypes.Dispose();
                        }
                        QuickFix.Session.sendToTarget(marketDataRequest, priceSessionID);
                        break;
                    }
            }
        }
        /// <summary>
        /// A rejected request removes its feed from both maps, so the next subscribe for that
        /// instrument starts over with a new request; unknown IDs change nothing before the base
        /// handler runs.
        /// </summary>
        public override void onMessage(QuickFix43.MarketDataRequestReject message, SessionID sessionID)
        {
            string requestId = message.getMDReqID().getValue();
            lock (syncRoot)
            {
                MarketDataFeed feed;
                if (feedsByRequestId.TryGetValue(requestId, out feed))
                {
                    feedsByRequestId.Remove(requestId);
                    requestIdsByInstrument.Remove(feed.GetInstrument());
                }
            }
            base.onMessage(message, sessionID);
        }
        public override void onMessage(QuickFix43.MarketDataIncrementalRefresh message, SessionID sessionID)
        {
            // Refreshes whose ID has no feed, for example after an unsubscribe, reject or logout
            // cleared it, are dropped without output.
            string requestId = message.getMDReqID().getValue();
            MarketDataFeed feed;
            bool found;
            lock (syncRoot)
            {
                found = feedsByRequestId.TryGetValue(requestId, out feed);
            }
            if (found)
            {
                int entryCount = message.getNoMDEntries().getValue();
                // The feed's entry buffer is cleared first so it holds only this message's
                // entries; QuickFIX groups are 1-based, so i runs from 1 to NoMDEntries inclusive.
                feed.GetSettings().ClearEntries();
                for (int i = 1; i <= entryCount; i++)
                {
                    var noMDEntries = new QuickFix43.MarketDataIncrementalRefresh.NoMDEntries();
                    message.getGroup((uint)i, noMDEntries);
                    char updateAction = noMDEntries.getMDUpdateAction().getValue();
                    // Entry type, price and size are passed as null when the group lacks them;
                    // update action and entry ID are read without a check.
                    char? mdEntryType = (!noMDEntries.isSetMDEntryType()) ? null : new char?(noMDEntries.getMDEntryType().getValue());
                    string entryId = noMDEntries.getMDEntryID().getValue();
                    double? mdEntryPx = (!noMDEntries.isSetMDEntryPx()) ? null : new double?(noMDEntries.getMDEntryPx().getValue());
                    // Size is truncated to an int by the cast.
                    int? mdEntrySize = (!noMDEntries.isSetMDEntrySize()) ? null : new int?((int)noMDEntries.getMDEntrySize().getValue());
                    feed.GetSettings().AddEntry(updateAction, mdEntryType, entryId, mdEntryPx, mdEntrySize);
                    noMDEntries.Dispose();
                }
                // Turns the buffered entries into data objects and stamps each with local
                // Clock.Now, not a time from the message. Quotes are emitted only while the feed
                // is running and depth only while it is subscribed; message objects are reported
                // as errors whatever the flags.
                IDataObject[] dataObjects = feed.GetSettings().ToDataObjects();
                DateTime now = Clock.Now;
                foreach (IDataObject dataObject in dataObjects)
                {
                    dataObject.DateTime = now;
                    if (dataObject is DrameTix.Data.Quote && feed.IsRunning())
                    {
                        ((QuickFIX43Provider)provider).EmitQuote((DrameTix.Data.Quote)dataObject, feed.GetInstrument());
                    }
                    if (dataObject is DrameTix.Data.MarketDepth && feed.IsSubscribed())
                    {
                        ((QuickFIX43Provider)provider).EmitMarketDepth((DrameTix.Data.MarketDepth)dataObject, feed.GetInstrument());
                    }
                    if (dataObject is MessageDataObject)
                    {
                        ((QuickFIX43Provider)provider).EmitError(((MessageDataObject)dataObject).GetText());
                    }
                }
            }
        }
        /// <summary>
        /// Price is set only for OrdType '2' or '4' and StopPx only for '3' or '4' (limit, stop and
        /// stop limit in FIX), so a stop-limit order carries both and a market order neither.
        /// Currency and symbol come from the instrument's mapping for this provider's name;
        /// HandlInst '1', the FX security type and Product 4 are fixed.
        /// </summary>
        public override void Send(FIXNewOrderSingle request)
        {
            Instrument instrument = InstrumentManager.Instruments[request.Symbol];
            var newOrderSingle = new QuickFix43.NewOrderSingle();
            newOrderSingle.getHeader().setField(new SenderSubID(((FIXMessage)request).SenderSubID));
            newOrderSingle.setField(new ClOrdID(request.ClOrdID));
            newOrderSingle.setField(new QuickFix.Currency(instrument.GetCurrency(((QuickFIX43Provider)provider).Name)));
            newOrderSingle.setField(new ExecInst(request.ExecInst));
            newOrderSingle.setField(new HandlInst('1'));
            newOrderSingle.setField(new OrderQty(request.OrderQty));
            newOrderSingle.setField(new QuickFix.OrdType(request.OrdType));
            if (request.OrdType == '2' || request.OrdType == '4')
            {
                newOrderSingle.setField(new QuickFix.Price(request.Price));
            }
            newOrderSingle.setField(new QuickFix.Side(request.Side));
            newOrderSingle.setField(new QuickFix.Symbol(instrument.GetSymbol(((QuickFIX43Provider)provider).Name)));
            newOrderSingle.setField(new QuickFix.TimeInForce(request.TimeInForce));
            newOrderSingle.setField(new TransactTime(request.TransactTime));
            if (request.OrdType == '3' || request.OrdType == '4')
            {
                newOrderSingle.setField(new StopPx(request.StopPx));
            }
            newOrderSingle.setField(new QuickFix.SecurityType(QuickFix.SecurityType.FOREIGN_EXCHANGE_CONTRACT));
            newOrderSingle.setField(new QuickFix.Product(4));
            QuickFix.Session.sendToTarget(newOrderSingle, orderSessionID);
        }
        /// <summary>
        /// Identifies the order to cancel by OrigClOrdID, with ClOrdID naming this cancel request;
        /// no quantity or price is sent, and it goes out on the order session.
        /// </summary>
        public override void Send(FIXOrderCancelRequest request)
        {
            Instrument instrument = InstrumentManager.Instruments[request.Symbol];
            var orderCancelRequest = new QuickFix43.OrderCancelRequest();
            orderCancelRequest.setField(new ClOrdID(request.ClOrdID));
            orderCancelRequest.setField(new OrigClOrdID(request.OrigClOrdID));
            orderCancelRequest.setField(new QuickFix.Side(request.Side));
            orderCancelRequest.setField(new QuickFix.Symbol(instrument.GetSymbol(((QuickFIX43Provider)provider).Name)));
            orderCancelRequest.setField(new TransactTime(request.TransactTime));
            orderCancelRequest.setField(new QuickFix.Product(4));
            QuickFix.Session.sendToTarget(orderCancelRequest, orderSessionID);
        }
        /// <summary>
        /// Resends the whole order with its changes, applying the same Price and StopPx rule as new
        /// orders to the replacement's OrdType.
        /// </summary>
        public override void Send(FIXOrderCancelReplaceRequest request)
        {
            Instrument instrument = InstrumentManager.Instruments[request.Symbol];
            var orderCancelReplaceRequest = new QuickFix43.OrderCancelReplaceRequest();
            orderCancelReplaceRequest.setField(new ClOrdID(request.ClOrdID));
            orderCancelReplaceRequest.setField(new QuickFix.Currency(instrument.GetCurrency(((QuickFIX43Provider)provider).Name)));
            orderCancelReplaceRequest.setField(new OrderQty(request.OrderQty));
            orderCancelReplaceRequest.setField(new QuickFix.OrdType(request.OrdType));
            orderCancelReplaceRequest.setField(new OrigClOrdID(request.OrigClOrdID));
            orderCancelReplaceRequest.setField(new QuickFix.Side(request.Side));
            orderCancelReplaceRequest.setField(new QuickFix.Symbol(instrument.GetSymbol(((QuickFIX43Provider)provider).Name)));
            orderCancelReplaceRequest.setField(new QuickFix.TimeInForce(request.TimeInForce));
            orderCancelReplaceRequest.setField(new TransactTime(request.TransactTime));
            if (request.OrdType == '2' || request.OrdType == '4')
            {
                orderCancelReplaceRequest.setField(new QuickFix.Price(request.Price));
            }
            if (request.OrdType == '3' || request.OrdType == '4')
            {
                orderCancelReplaceRequest.setField(new StopPx(request.StopPx));
            }
            orderCancelReplaceRequest.setField(new ExecInst(request.ExecInst));
            orderCancelReplaceRequest.setField(new HandlInst('1'));
            orderCancelReplaceRequest.setField(new QuickFix.Product(4));
            QuickFix.Session.sendToTarget(orderCancelReplaceRequest, orderSessionID);
        }
        /// <summary>
        /// Copies the report into a framework execution report. Fields read without an isSet check
        /// must be present, since QuickFIX getters fail on missing fields; LastPx, LastQty,
        /// OrdType, OrigClOrdID, Price and Text are optional. TransactTime is local Clock.Now, not
        /// the message's value.
        /// </summary>
        public override void onMessage(QuickFix43.ExecutionReport message, SessionID sessionID)
        {
            FIXExecutionReport executionReport = new DrameTix.FIX.ExecutionReport();
            executionReport.AvgPx = message.getAvgPx().getValue();
            executionReport.ClOrdID = message.getClOrdID().getValue();
            executionReport.CumQty = message.getCumQty().getValue();
            executionReport.Currency = message.getCurrency().getValue();
            executionReport.ExecID = message.getExecID().getValue();
            if (message.isSetLastPx())
            {
                executionReport.LastPx = message.getLastPx().getValue();
            }
            if (message.isSetLastQty())
            {
                executionReport.LastQty = message.getLastQty().getValue();
            }
            executionReport.OrderID = message.getOrderID().getValue();
            executionReport.OrderQty = message.getOrderQty().getValue();
            executionReport.OrdStatus = message.getOrdStatus().getValue();
            if (message.isSetOrdType())
            {
                executionReport.OrdType = message.getOrdType().getValue();
            }
            if (message.isSetOrigClOrdID())
            {
                executionReport.OrigClOrdID = message.getOrigClOrdID().getValue();
            }
            if (message.isSetPrice())
            {
                executionReport.Price = message.getPrice().getValue();
            }
            executionReport.Side = message.getSide().getValue();
            executionReport.Symbol = message.getSymbol().getValue();
            if (message.isSetText())
            {
                executionReport.Text = message.getText().getValue();
            }
            executionReport.TimeInForce = message.getTimeInForce().getValue();
            executionReport.TransactTime = Clock.Now;
            executionReport.ExecType = message.getExecType().getValue();
            executionReport.LeavesQty = message.getLeavesQty().getValue();
            executionReport.SecurityType = message.getSecurityType().getValue();
            executionReport.Product = message.getProduct().getValue();
            // Only failures while emitting are caught and reported as provider errors; the field
            // reads above run before the try.
            try
            {
                EmitExecutionReport((DrameTix.FIX.ExecutionReport)executionReport);
            }
            catch (Exception ex)
            {
                ((QuickFIX43Provider)provider).EmitError(ex.ToString());
            }
        }
        /// <summary>
        /// Builds a framework cancel reject with local Clock.Now as its time; OrderID, OrdStatus,
        /// OrigClOrdID and CxlRejResponseTo are read without a check, and Text only when present.
        /// </summary>
        public override void onMessage(QuickFix43.OrderCancelReject message, SessionID sessionID)
        {
            FIXOrderCancelReject orderCancelReject = new DrameTix.FIX.OrderCancelReject();
            orderCancelReject.TransactTime = Clock.Now;
            orderCancelReject.ClOrdID = message.getClOrdID().getValue();
            orderCancelReject.OrderID = message.getOrderID().getValue();
            orderCancelReject.OrdStatus = message.getOrdStatus().getValue();
            orderCancelReject.OrigClOrdID = message.getOrigClOrdID().getValue();
            if (message.isSetText())
            {
                orderCancelReject.Text = message.getText().getValue();
            }
            if (message.isSetCxlRejReason())
            {
                orderCancelReject.CxlRejReason = message.getCxlRejReason().getValue();
            }
            else
            {
                // A missing CxlRejReason becomes 2, so downstream code always receives a reason.
                orderCancelReject.CxlRejReason = 2;
            }
            orderCancelReject.CxlRejResponseTo = message.getCxlRejResponseTo().getValue();
            try
            {
                EmitOrderCancelReject((DrameTix.FIX.OrderCancelReject)orderCancelReject);
            }
            catch (Exception ex)
            {
                ((QuickFIX43Provider)provider).EmitError(ex.ToString());
            }
        }
    }
}
