/*
 * Turns FIX orders into StClientLib messages and turns the broker's replies back into FIX
 * execution reports. PlaceOrder parks a record under the caller's cookie. OrderSucceeded
 * re-indexes that record by broker order id and ClOrdID, and the first Open UpdateOrder adds the
 * order number that AddTrade fills are matched on. Updates and trades that arrive before their key
 * is known are queued and replayed once it is registered. Each state change goes out through the
 * ExecutionReport event, and a failed lookup raises Error.
 */
using System;
using System.Collections.Generic;

using StClientLib;

using DrameTix.FIX;

namespace DrameTix.TorroDor
{
    internal class OrderTracker
    {
        /// <summary>
        /// Placements waiting for the broker's answer, keyed by the caller's cookie; an entry lasts
        /// only until OrderSucceeded or OrderFailed arrives.
        /// </summary>
        private Dictionary<int, OrderRecord> recordsByCookie;
        /// <summary>
        /// Accepted orders keyed by broker order id; UpdateOrder messages are matched here.
        /// </summary>
        private Dictionary<String, OrderRecord> recordsById;
        /// <summary>
        /// Orders keyed by the order number taken from their first Open update; AddTrade messages
        /// are matched here.
        /// </summary>
        private Dictionary<String, OrderRecord> recordsByNo;
        /// <summary>
        /// Orders keyed by their current ClOrdID. Cancel and replace requests look up their
        /// OrigClOrdID here, and a completed replace moves the entry to the new ClOrdID.
        /// </summary>
        private Dictionary<String, OrderRecord> recordsByCl;
        /// <summary>
        /// UpdateOrder messages for order ids not yet accepted, kept in arrival order and replayed
        /// by OnMessage(OrderSucceeded).
        /// </summary>
        private Dictionary<String, List<UpdateOrder>> updateOrders;
        /// <summary>
        /// AddTrade messages for order numbers not yet assigned, replayed when an Open update first
        /// sets that number.
        /// </summary>
        private Dictionary<String, List<AddTrade>> addTrades;

        public event ExecutionReportEventHandler ExecutionReport;
        public event OrderTrackerErrorEventHandler Error;

        public OrderTracker()
        {
            recordsByCookie = new Dictionary<int, OrderRecord>();
            recordsById = new Dictionary<String, OrderRecord>();
            recordsByNo = new Dictionary<String, OrderRecord>();
            recordsByCl = new Dictionary<String, OrderRecord>();
            updateOrders = new Dictionary<String, List<UpdateOrder>>();
            addTrades = new Dictionary<String, List<AddTrade>>();
        }
 
        #region Place Order
        /// <summary>
        /// Maps side, order type and time in force to StClientLib values. If any of them is
        /// unsupported, it emits a Rejected report, leaves the record unstored and returns false,
        /// with the out message only partly filled. On success the record is stored under the
        /// cookie, so reusing a cookie that is still pending makes Dictionary.Add throw.
        /// </summary>
        public bool PlaceOrder(int cookie, string portfolio, string symbol, NewOrderSingle order, out PlaceOrder message)
        {
            OrderRecord record = new OrderRecord(order);
            record.Portfolio = portfolio;
            record.Symbol = symbol;

            message = new PlaceOrder();

            message.Portfolio = portfolio;
            message.Symbol = symbol;

            // Upper-casing makes the match case-insensitive: Text "cover short" on a Buy gives
            // Cover, and "Short sale" on a Sell gives Short. Null Text counts as empty, which
            // gives a plain Buy or Sell.
            string comment = (order.Text ?? "").ToUpper();

            switch (order.Side)
            {
                case Side.Buy:
                    message.Action = comment.Contains("COVER") ? StOrder_Action.StOrder_Action_Cover : StOrder_Action.StOrder_Action_Buy;
                    break;
                case Side.Sell:
                    message.Action = comment.Contains("SHORT") ? StOrder_Action.StOrder_Action_Short : StOrder_Action.StOrder_Action_Sell;
                    break;
                default:
                    RejectOrder(record, String.Format("Unsupported order side - {0}", order.Side));
                    return false;
            }

            switch (order.OrdType)
            {
                case OrdType.Market:
                    message.Type = StOrder_Type.StOrder_Type_Market;
                    break;
                case OrdType.Limit:
                    message.Type = StOrder_Type.StOrder_Type_Limit;
                    break;
                case OrdType.Stop:
                    message.Type = StOrder_Type.StOrder_Type_Stop;
                    break;
                case OrdType.StopLimit:
                    message.Type = StOrder_Type.StOrder_Type_StopLimit;
                    break;
                default:
                    RejectOrder(record, String.Format("Unsupported order type - {0}", order.OrdType));
                    return false;
            }

            switch (order.TimeInForce)
            {
                case TimeInForce.Day:
                    message.Validity = StOrder_Validity.StOrder_Validity_Day;
                    break;
                case TimeInForce.GTC:
                    message.Validity = StOrder_Validity.StOrder_Validity_Gtc;
                    break;
                default:
                    RejectOrder(record, String.Format("Unsupported time in force - {0}", order.TimeInForce));
                    return false;
            }

            // Price and StopPx are copied whatever the order type is.
            message.Price = order.Price;
            message.Amount = order.OrderQty;
            message.Stop = order.StopPx;
            message.Cookie = cookie;

            // Stored only after all three mappings succeed; the record then waits for an
            // OrderSucceeded or OrderFailed that carries the same cookie.
            this.recordsByCookie.Add(cookie, record);
           
            return true;
        }

        /// <summary>
        /// Promotes a pending record. It drops the cookie entry, stores the broker order id,
        /// indexes the record by id and ClOrdID, reports New, and then replays any updates queued
        /// for that id. Both Adds throw if the id or the ClOrdID is already indexed.
        /// </summary>
        public void OnMessage(OrderSucceeded message)
        {
            if (this.recordsByCookie.TryGetValue(message.Cookie, out OrderRecord record))
            {
                this.recordsByCookie.Remove(message.Cookie);

                record.OrderId = message.OrderId;
                this.recordsById.Add(message.OrderId, record);
                this.recordsByCl.Add(record.Order.ClOrdID, record);

                // The New report goes out before the replay, so a Rejected or Cancelled report
                // produced by a queued update always follows it.
                this.AcceptOrder(record);

                // check if there is an update for accepted order that we have missed
                if (this.updateOrders.TryGetValue(message.OrderId, out List<UpdateOrder> updates))
                {
                    // remove the list from unprocessed messages
                    this.updateOrders.Remove(message.OrderId);

                    foreach (UpdateOrder updateOrder in updates)
                    {
                        // call OnMessage recursively on all looked-up updates
                        this.OnMessage(updateOrder);
                    }
                }
            }
            else
            {
                // The order number is passed as empty because no order number exists at this
                // stage.
                this.EmitError(message.Cookie, message.OrderId, String.Empty, "OrderSucceeded: Unknown order.");
            }
        }

        /// <summary>
        /// Drops the pending record and reports Rejected with the broker's reason. A failed order
        /// never enters the id, number or ClOrdID indexes.
        /// </summary>
        public void OnMessage(OrderFailed message)
        {
            if (this.recordsByCookie.TryGetValue(message.Cookie, out OrderRecord record))
            {
                this.recordsByCookie.Remove(message.Cookie);

                this.RejectOrder(record, message.Reason);
            }
            else
            {
                this.EmitError(message.Cookie, message.OrderId, String.Empty, "OrderFailed: Unknown order.");
            }
        }
        #endregion

        #region Cancel Order
        /// <summary>
        /// Builds a CancelOrder for the order whose current ClOrdID equals OrigClOrdID. The request
        /// is kept on the record so the later Cancelled report carries the cancel's ClOrdID. The
        /// record stays indexed until the broker confirms. Orders still waiting on their cookie are
        /// not in recordsByCl, so cancelling one raises Error with cookie -1 and returns false.
        /// </summary>
        public bool CancelOrder(OrderCancelRequest request, out CancelOrder cancelOrder)
        {
            if (recordsByCl.TryGetValue(request.OrigClOrdID, out OrderRecord record))
            {
                record.CancelRequest = request;
 
                cancelOrder = new CancelOrder();
                cancelOrder.Portfolio = record.Portfolio;
                cancelOrder.Symbol = record.Symbol;
                cancelOrder.OrderId = record.OrderId;

                return true;
            }
            else
            {
                cancelOrder = null;
                this.EmitError(-1, string.Empty, string.Empty, string.Format("Cannot cancel unknown order, OrigClOrdID={0}", request.OrigClOrdID));
                return false;
            }
        }
        #endregion

        #region Replace Order
        /// <summary>
        /// Only Limit and Stop orders can be moved: a Limit order's target price is the request's
        /// Price and a Stop order's is its StopPx. For example, a Stop request with StopPx 101.5
        /// gives TargetPrice 101.5. Other types return false without an Error event or a report.
        /// </summary>
        public bool MoveOrder(OrderCancelReplaceRequest request, out MoveOrder moveOrder)
        {
            if (recordsByCl.TryGetValue(request.OrigClOrdID, out OrderRecord record))
            {
                double price;

                switch (record.Order.OrdType)
                {
                    case OrdType.Limit: price = request.Price; break;
                    case OrdType.Stop: price = request.StopPx; break;
                    default: moveOrder = null; return false;
                }

                // Kept so that the next Open update bringing a new order number can complete the
                // replace.
                record.ReplaceRequest = request;

                moveOrder = new MoveOrder();
                moveOrder.Portfolio = record.Portfolio;
                moveOrder.OrderId = record.OrderId;
                moveOrder.TargetPrice = price;

                return true;
            }
            else
            {
                moveOrder = null;
                EmitError(-1, string.Empty, string.Empty, string.Format("Cannot replace unknown order, OrigClOrdID={0}", request.OrigClOrdID));
                return false;
            }
        }

        #endregion

        #region OnMessage
        /// <summary>
        /// Handles a broker state change for an accepted order. The checks are separate ifs, but
        /// each tests different states, so at most one block acts on a message. Updates for an
        /// order id not yet accepted are queued for replay.
        /// </summary>
        public void OnMessage(UpdateOrder message)
        {
            if (this.recordsById.TryGetValue(message.OrderId, out OrderRecord record))
            {
                // Rejected
                if (message.State == StOrder_State.StOrder_State_ContragentReject || message.State == StOrder_State.StOrder_State_ContragentCancel || message.State == StOrder_State.StOrder_State_SystemReject || message.State == StOrder_State.StOrder_State_SystemCancel)
                {
                    // The order leaves all three indexes before the Rejected report is emitted; a
                    // later update for the same id is then queued as unknown.
                    this.recordsById.Remove(message.OrderId);
                    this.recordsByNo.Remove(message.OrderNo);
                    this.recordsByCl.Remove(record.Order.ClOrdID);

                    // The report text holds the raw broker state and status mask, for example
                    // "state=SystemReject status_mask=…", in place of a readable reason.
                    RejectOrder(record, string.Format("state={0} status_mask={1}", message.State, message.Status_Mask));
                }

                // New
                if (message.State == StOrder_State.StOrder_State_Submited || message.State == StOrder_State.StOrder_State_Pending)
                {
                    // ignore
                }

                // Accepted
                if (message.State == StOrder_State.StOrder_State_Open)
                {
                    // Assign order number if it is new
                    if (message.OrderNo != "0" && !this.recordsByNo.ContainsKey(message.OrderNo))
                    {
                        // replace request
                        if (record.ReplaceRequest != null)
                        {
                            // With a replace pending, a new order number means the move took
                            // effect. The old number and OrigClOrdID keys are dropped and the
                            // record is re-indexed under the new number and the replace's ClOrdID,
                            // so later cancel or replace requests must name that new ClOrdID.
                            this.recordsByNo.Remove(record.OrderNo);
                            this.recordsByCl.Remove(record.ReplaceRequest.OrigClOrdID);

                            record.OrderNo = message.OrderNo;
                            this.recordsByNo.Add(message.OrderNo, record);
                            this.recordsByCl.Add(record.ReplaceRequest.ClOrdID, record);

                            // ReplaceRequest must still be set here because ReplaceOrder reads
                            // both ClOrdIDs from it; it is cleared only after the report.
                            this.ReplaceOrder(record, message.Price);
                            record.ReplaceRequest = null;
                        }

                        // new order
                        else
                        {
                            // The number is assigned only while the record's OrderNo is still
                            // empty, so an order keeps its first number; the number "0" has
                            // already been filtered out above.
                            if (record.OrderNo == string.Empty)
                            {
                                record.OrderNo = message.OrderNo;
                                this.recordsByNo.Add(message.OrderNo, record);

                                // check if there is a trade for accepted order that we have missed
                                if (this.addTrades.TryGetValue(message.OrderNo, out List<AddTrade> trades))
                                {
                                    // remove the list from unprocessed messages
                                    this.addTrades.Remove(message.OrderNo);

                                    foreach (AddTrade trade in trades)
                                    {
                                        // call OnMessage recursively on all looked-up trades
                                        this.OnMessage(trade);
                                    }
                                }
                            }
                        }
                    }
                }

                // Expired
                if (message.State == StOrder_State.StOrder_State_Expired || message.State == StOrder_State.StOrder_State_Cancel)
                {
                    // This path builds its report from CancelRequest when one was sent. An order
                    // that expires without a cancel request reports its own ClOrdID instead.
                    this.recordsById.Remove(record.OrderId);
                    // Cancel and Expired both end in a Cancelled report, built after the order
                    // leaves every index.
                    this.recordsByNo.Remove(record.OrderNo);
                    this.recordsByCl.Remove(record.Order.ClOrdID);

                    this.CancelOrder(record);
                }

                // Filled
                if (message.State == StOrder_State.StOrder_State_Filled)
                {
                    // ignore
                }

                // Partly Filled
                if (message.State == StOrder_State.StOrder_State_Partial)
                {
                    // ignore
                }
            }
            else
            {
                // unknown order - save the message to structure for processing after PlaceOrder
                if (!this.updateOrders.TryGetValue(message.OrderId, out List<UpdateOrder> light))
                {
                    // The queue for an id is created on the first unknown update for it.
                    light = new List<UpdateOrder>();
                    this.updateOrders.Add(message.OrderId, light);
                }

                light.Add(message);
            }
        }

        /// <summary>
        /// Matches a trade to its order by order number. A trade number already recorded on the
        /// order is ignored, so a replayed or resent trade is not counted twice. Trades for numbers
        /// not yet assigned are queued.
        /// </summary>
        public void OnMessage(AddTrade message)
        {
            if (this.recordsByNo.TryGetValue(message.OrderNo, out OrderRecord record))
            {
                if (record.ContainsFill(message.TradeNo))
                {
                    //this trade is already registered with record, no need to process it again
                    return;
                }

                // The amount is cast to int and made positive, so a signed amount such as -5
                // counts as a fill of 5.
                record.AddFill(message.TradeNo, message.Price, Math.Abs((int)message.Amount));
                this.FillOrder(record, message.TradeNo);

                // Once the order is fully filled it leaves all indexes, and any later trade for
                // its number is queued as unknown.
                if (record.LeavesQty == 0)
                {
                    this.recordsById.Remove(record.OrderId);
                    this.recordsByNo.Remove(record.OrderNo);
                    this.recordsByCl.Remove(record.Order.ClOrdID);
                }
            }
            else
            {
                // unknown order - save the message to structure for processing after PlaceOrder
                if (!this.addTrades.TryGetValue(message.OrderNo, out List<AddTrade> light))
                {
                    // The queue for an order number is created on the first trade that arrives for
                    // it.
                    light = new List<AddTrade>();
                    this.addTrades.Add(message.OrderNo, light);
                }

                light.Add(message);
            }
        }
        #endregion
         
        #region FIX execution report
        /// <summary>
        /// Builds a reject report from the original order with no fills: AvgPx and CumQty are 0 and
        /// LeavesQty is the full quantity. OrderID is whatever the record holds, which is not yet
        /// assigned when the reject comes from PlaceOrder or OrderFailed.
        /// </summary>
        private void RejectOrder(OrderRecord record, string text)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = record.Order.ClOrdID;
            report.OrderID = record.OrderId;
            report.ExecID = "0";
            report.Symbol = record.Order.Symbol;
            report.SecurityType = record.Order.SecurityType;
            report.SecurityExchange = record.Order.SecurityExchange;

            report.Currency = record.Order.Currency;
            report.Side = record.Order.Side;
            report.OrdType = record.Order.OrdType;
            report.TimeInForce = record.Order.TimeInForce;
            report.OrderQty = record.Order.OrderQty;
            report.Price = record.Order.Price;
            report.StopPx = record.Order.StopPx;
            report.AvgPx = 0;
            report.CumQty = 0;
            report.LeavesQty = record.Order.OrderQty;
            report.ExecType = ExecType.Rejected;
            report.OrdStatus = OrdStatus.Rejected;
            report.Text = text;

            EmitExecutionReport(report);
        }

        /// <summary>
        /// Builds the New report emitted when the broker confirms the placement; quantities show
        /// nothing filled yet.
        /// </summary>
        private void AcceptOrder(OrderRecord record)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = record.Order.ClOrdID;
            report.OrderID = record.OrderId;
            report.ExecID = "0";
            report.Symbol = record.Order.Symbol;
            report.SecurityType = record.Order.SecurityType;
            report.SecurityExchange = record.Order.SecurityExchange;
            report.Currency = record.Order.Currency;
            report.Side = record.Order.Side;
            report.OrdType = record.Order.OrdType;
            report.TimeInForce = record.Order.TimeInForce;
            report.OrderQty = record.Order.OrderQty;
            report.Price = record.Order.Price;
            report.StopPx = record.Order.StopPx;
            report.AvgPx = 0;
            report.CumQty = 0;
            report.LeavesQty = record.Order.OrderQty;
            report.ExecType = ExecType.New;
            report.OrdStatus = OrdStatus.New;

            EmitExecutionReport(report);
        }

        /// <summary>
        /// Builds the Replaced report with both ClOrdIDs from the pending request and the price
        /// from the Open update. OrderQty and StopPx still come from the original order, and the
        /// fill figures come from the record.
        /// </summary>
        private void ReplaceOrder(OrderRecord record, double price)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.OrigClOrdID = record.ReplaceRequest.OrigClOrdID;
            report.ClOrdID = record.ReplaceRequest.ClOrdID;
            report.OrderID = record.OrderId;
            report.Symbol = record.Order.Symbol;
            report.SecurityType = record.Order.SecurityType;
            report.SecurityExchange = record.Order.SecurityExchange;
            report.Currency = record.Order.Currency;
            report.Side = record.Order.Side;
            report.OrdType = record.Order.OrdType;
            report.TimeInForce = record.Order.TimeInForce;
            report.OrderQty = record.Order.OrderQty;
            report.Price = price;
            report.StopPx = record.Order.StopPx;
            report.AvgPx = record.AvgPx;
            report.CumQty = record.CumQty;
            report.LeavesQty = record.LeavesQty;
            report.ExecType = ExecType.Replace;
            report.OrdStatus = OrdStatus.Replaced;

            EmitExecutionReport(report);
        }

        /// <summary>
        /// ExecID is the trade number, and the Last, Avg, Cum and Leaves figures come from the
        /// record after AddFill. For example, an order for 10 filled 4 then 6 reports PartialFill
        /// (LeavesQty 6) and then Filled (LeavesQty 0).
        /// </summary>
        private void FillOrder(OrderRecord record, string tradeno)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = record.Order.ClOrdID;
            report.OrderID = record.OrderId;
            report.ExecID = tradeno;
            report.Symbol = record.Order.Symbol;
            report.SecurityType = record.Order.SecurityType;
            report.SecurityExchange = record.Order.SecurityExchange;
            report.Currency = record.Order.Currency;
            report.Side = record.Order.Side;
            report.OrdType = record.Order.OrdType;
            report.TimeInForce = record.Order.TimeInForce;
            report.OrderQty = record.Order.OrderQty;
            report.Price = record.Order.Price;
            report.StopPx = record.Order.StopPx;
            report.LastPx = record.LastPx;
            report.LastQty = record.LastQty;
            report.AvgPx = record.AvgPx;
            report.CumQty = record.CumQty;
            report.LeavesQty = record.LeavesQty;
            if (record.LeavesQty == 0)
            {
                report.ExecType = ExecType.Filled;
                report.OrdStatus = OrdStatus.Filled;
            }
            else
            {
                report.ExecType = ExecType.PartialFill;
                report.OrdStatus = OrdStatus.PartiallyFilled;
            }

            EmitExecutionReport(report);
        }

        /// <summary>
        /// The fill figures come from the record, so cancelling a partly filled order reports its
        /// CumQty and remaining LeavesQty.
        /// </summary>
        private void CancelOrder(OrderRecord record)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            if (record.CancelRequest != null)
            {
                report.ClOrdID = record.CancelRequest.ClOrdID;
                report.OrigClOrdID = record.CancelRequest.OrigClOrdID;
            }
            else
            {
                report.ClOrdID = record.Order.ClOrdID;
            }
            report.OrderID = record.OrderId;
            report.ExecID = "0";
            report.Symbol = record.Order.Symbol;
            report.SecurityType = record.Order.SecurityType;
            report.SecurityExchange = record.Order.SecurityExchange;
            report.Currency = record.Order.Currency;
            report.Side = record.Order.Side;
            report.OrdType = record.Order.OrdType;
            report.TimeInForce = record.Order.TimeInForce;
            report.OrderQty = record.Order.OrderQty;
            report.Price = record.Order.Price;
            report.StopPx = record.Order.StopPx;
            report.AvgPx = record.AvgPx;
            report.CumQty = record.CumQty;
            report.LeavesQty = record.LeavesQty;
            report.ExecType = ExecType.Cancelled;
            report.OrdStatus = OrdStatus.Cancelled;

            EmitExecutionReport(report);
        }
        #endregion

        #region Event emitions
        /// <summary>
        /// The report is raised only when something subscribes; handlers run synchronously inside
        /// the OnMessage or PlaceOrder call that triggered them.
        /// </summary>
        private void EmitExecutionReport(ExecutionReport report)
        {
            if (this.ExecutionReport != null)
            {
                this.ExecutionReport(this, new ExecutionReportEventArgs(report));
            }
        }
        /// <summary>
        /// Errors are raised only when something subscribes; unknown cancel and replace targets
        /// pass cookie -1 and empty id and number.
        /// </summary>
        private void EmitError(int cookie, string orderid, string orderno, string text)
        {
            if (this.Error != null)
            {
                this.Error(this, new OrderTrackerErrorEventArgs(cookie, orderid, orderno, text));
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the cookie, order id, order number and text of a failed lookup; fields that do not
    /// apply are -1 or empty strings.
    /// </summary>
    internal class OrderTrackerErrorEventArgs : EventArgs
    {
        public OrderTrackerErrorEventArgs(int cookie, string orderid, string orderno, string text)
        {
            this.Cookie = cookie;
            this.OrderId = orderid;
            this.OrderNo = orderno;
            this.Text = text;
        }

        public int Cookie { get; private set; }
        public string OrderId { get; private set; }
        public string OrderNo { get; private set; }
        public string Text { get; private set; }
    }
}
