namespace DrameTix.TT
{
    using InstrumentBindings;
    using InstrumentKeys;
    using OrderExecution;
    using DrameTix.Execution;
    using DrameTix.FIX;
    using DrameTix.Instruments;
    using System;
    using System.Collections.Generic;
    using global::XTAPI;

    public partial class XTAPI
    {
        private TTGate gate;
        private TTInstrNotify quoteNotify;
        private TTInstrNotify tradeNotify;
        private TTOrderSet orderSet;

        /// <summary>
        /// Runs on the MTA thread that Connect starts. It creates X_TRADER's COM objects and wires
        /// their events to the handlers, then serves the request queue on this thread until
        /// Disconnect or Shutdown clears keepConnected. A failure, such as X_TRADER's COM server
        /// not being there, is reported through the Error event and ends the thread.
        /// </summary>
        private void RunApiInitialize()
        {
            try
            {
                this.gate = new TTGate();
                this.gate.add_OnStatusUpdate(new _ITTGateEvents_OnStatusUpdateEventHandler(this.OnInitializeStatus));
                this.quoteNotify = new TTInstrNotify();
                this.quoteNotify.add_OnNotifyFound(new _ITTInstrNotifyEvents_OnNotifyFoundEventHandler(this.OnQuoteInstrumentFound));
                this.quoteNotify.add_OnNotifyNotFound(new _ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler(this.OnQuoteInstrumentNotFound));
                this.quoteNotify.add_OnNotifyUpdate(new _ITTInstrNotifyEvents_OnNotifyUpdateEventHandler(this.OnQuoteUpdate));
                this.tradeNotify = new TTInstrNotify();
                this.tradeNotify.add_OnNotifyFound(new _ITTInstrNotifyEvents_OnNotifyFoundEventHandler(this.OnTradeInstrumentFound));
                this.tradeNotify.add_OnNotifyNotFound(new _ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler(this.OnTradeInstrumentNotFound));
                this.tradeNotify.add_OnNotifyUpdate(new _ITTInstrNotifyEvents_OnNotifyUpdateEventHandler(this.OnTradeUpdate));
                this.orderSet = new TTOrderSet();
                this.orderSet.add_OnOrderSetUpdate(new _ITTOrderSetEvents_OnOrderSetUpdateEventHandler(this.OnOrderSetUpdate));
                this.orderSet.add_OnOrderFillData(new _ITTOrderSetEvents_OnOrderFillDataEventHandler(this.OnFill));
                this.orderSet.Open(1);
                while (this.keepConnected)
                {
                    FIXMessage request = this.requestQueue.Dequeue(1000);
                    if (request != null)
                    {
                        this.ProcessRequest(request);
                    }
                }
                this.orderSet.Close();
                this.gate.XTAPITerminate();
            }
            catch (Exception exception)
            {
                if (this.IsDebugEnabled())
                {
                    this.WriteDebug(exception.ToString());
                }
                this.keepConnected = false;
                this.EmitError(exception.Message);
            }
            if (this.isConnected)
            {
                this.isConnected = false;
                this.EmitConnectionStatus();
            }
        }

        /// <summary>
        /// One request of the queue. A request that fails is reported as an error, and the queue
        /// goes on with the next one.
        /// </summary>
        private void ProcessRequest(FIXMessage request)
        {
            try
            {
                if (request is FIXMarketDataRequest)
                {
                    this.Subscribe((FIXMarketDataRequest) request);
                }
                else if (request is NewOrderSingle)
                {
                    this.SendOrder((NewOrderSingle) request);
                }
                else if (request is OrderCancelRequest)
                {
                    this.CancelOrder((OrderCancelRequest) request);
                }
            }
            catch (Exception exception)
            {
                if (this.IsDebugEnabled())
                {
                    this.WriteDebug(exception.ToString());
                }
                this.EmitError(exception.Message);
            }
        }

        /// <summary>
        /// As in the TT API provider, the first entry type decides: 2 subscribes to trades, any
        /// other to the inside market. Subscription request type 2 unsubscribes.
        /// </summary>
        private void Subscribe(FIXMarketDataRequest request)
        {
            bool trades = request.GetMDEntryTypesGroup(0).MDEntryType == '2';
            TTInstrNotify notify = trades ? this.tradeNotify : this.quoteNotify;
            Dictionary<InstrumentKey2, Instrument> subscriptions = trades ? this.tradeSubscriptions : this.quoteSubscriptions;
            for (int i = 0; i < request.NoRelatedSym; i++)
            {
                FIXRelatedSymGroup group = request.GetRelatedSymGroup(i);
                lock (this)
                {
                    InstrumentKey2 key = this.CreateInstrumentKey(group);
                    if (request.SubscriptionRequestType == '2')
                    {
                        InstrumentBinding binding;
                        if (subscriptions.Remove(key) && this.instrumentBindings.TryGetValue(key, out binding))
                        {
                            notify.DetachInstrument(binding.TtInstrument);
                        }
                    }
                    else
                    {
                        InstrumentBinding binding = this.GetBinding(key, group);
                        subscriptions[key] = binding.Instrument;
                        notify.AttachInstrument(binding.TtInstrument);
                        binding.TtInstrument.Open(0);
                    }
                }
            }
        }

        /// <summary>
        /// The binding of an instrument, made on first use: an X_TRADER instrument named by the
        /// key's parts, which CreateInstrumentKey gives as exchange, product, product type and
        /// contract.
        /// </summary>
        private InstrumentBinding GetBinding(InstrumentKey2 key, FIXGroup group)
        {
            InstrumentBinding binding;
            if (!this.instrumentBindings.TryGetValue(key, out binding))
            {
                TTInstrObj ttInstrument = new TTInstrObj();
                ttInstrument.Exchange = key.Symbol;
                ttInstrument.Product = key.Exchange;
                ttInstrument.ProdType = key.Currency;
                ttInstrument.Contract = key.Account;
                binding = new InstrumentBinding(InstrumentManager.Instruments[group.GetStringValue(0x37)], ttInstrument);
                this.instrumentBindings.Add(key, binding);
            }
            return binding;
        }

        /// <summary>
        /// Sends the order through the order set and tracks it under its site order key, which
        /// the order set's updates and fills carry first in their order keys. The key becomes
        /// the order's OrderID.
        /// </summary>
        private void SendOrder(NewOrderSingle order)
        {
            string orderType;
            switch (order.OrdType)
            {
                case OrdType.Market:
                    orderType = "M";
                    break;
                case OrdType.Limit:
                    orderType = "L";
                    break;
                case OrdType.Stop:
                    orderType = "S";
                    break;
                case OrdType.StopLimit:
                    orderType = "SL";
                    break;
                default:
                    this.EmitError("Unsupported order type " + order.OrdType);
                    return;
            }
            lock (this)
            {
                InstrumentBinding binding = this.GetBinding(this.CreateInstrumentKey(order), order);
                binding.TtInstrument.Open(0);
                TTOrderProfile profile = new TTOrderProfile();
                profile.Set("Instrument", binding.TtInstrument);
                profile.Set("Customer", order.Account);
                profile.Set("BuySell", (order.Side == Side.Buy) ? "Buy" : "Sell");
                profile.Set("Qty", (int) order.OrderQty);
                profile.Set("OrderType", orderType);
                profile.Set("Limit$", order.Price);
                profile.Set("Stop$", order.StopPx);
                // The order set's callbacks wait for this lock, so the tracker is in place before
                // the first update of the order is read.
                this.orderSet.get_SendOrder(profile);
                string localKey = (string) profile.get_GetLast("SiteOrderKey");
                order.OrderID = localKey;
                this.orderTrackers[localKey] = new OrderFillTracker((SingleOrder) order);
                this.orderIdMap[order.ClOrdID] = localKey;
            }
        }

        /// <summary>
        /// Deletes the order that the request's OrigClOrdID was sent as. The order set reports the
        /// cancel through its update of the order.
        /// </summary>
        private void CancelOrder(OrderCancelRequest request)
        {
            string localKey;
            lock (this)
            {
                if (!this.orderIdMap.TryGetValue(request.OrigClOrdID, out localKey))
                {
                    this.EmitError("Unknown order " + request.OrigClOrdID);
                    return;
                }
            }
            TTOrderObj ttOrder = (TTOrderObj) this.orderSet.get_SiteKeyLookup(localKey);
            ttOrder.DeleteOrder();
        }
    }
}
