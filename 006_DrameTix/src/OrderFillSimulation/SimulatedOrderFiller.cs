/*
 * Simulates fills for one order against the simulation provider's market data. The constructor
 * registers the filler in provider.fillers and calls Activate. Activate first tries to fill
 * against the instrument's current quote, trade or bar. Unless that filled the order completely,
 * it then subscribes to quote, trade, bar and bar-open events and, for TimeInForce '6', to an
 * expiry reminder. Every event path ends in TryFill, CheckPrice or FillOrder; FillOrder emits
 * partial or final execution reports. A final fill, expiry or replace unsubscribes and deregisters
 * the filler, while trailing level, previous quote and trade-volume counters persist between
 * events.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DrameTix;
using DrameTix.FIX;
using DrameTix.Execution;
using DrameTix.Instruments;
using DrameTix.Data;
using DrameTix.Providers;
using DrameTix.Simulation;
using DrameTix.Xml;

namespace OrderFillSimulation
{
	/// <summary>
	/// One instance tracks one order for as long as it is registered in provider.fillers.
	/// </summary>
	internal class SimulatedOrderFiller
	{
		/// <summary>
		/// Supplies the fill settings (Fill*, Trigger*, PartialFills, FillAtWorstQuoteRate,
		/// BarFilter), the commission and slippage providers, the fillers registry and report
		/// emission.
		/// </summary>
		private SimulationExecutionProvider provider;

		/// <summary>
		/// Every method casts this to SingleOrder, and to NewOrderSingle to reach the order fields.
		/// </summary>
		private FIXNewOrderSingle order;
		/// <summary>
		/// Set true by a final fill and false by a partial one; Activate reads it after its
		/// immediate fill attempts so that a completely filled order does not subscribe to events.
		/// </summary>
		private bool slippage;

		/// <summary>
		/// Starts as the provider default; Activate replaces it when the order carries field 11201.
		/// </summary>
		private FillOnBarMode fillOnBarMode;
		/// <summary>
		/// Running trigger level for trailing orders. Buys start at double.MaxValue and keep the
		/// minimum of price + TrailingAmt; sells start at double.MinValue and keep the maximum of
		/// price - TrailingAmt. Example: a buy with TrailingAmt 0.5 sees 10, 9.6, 10.1; the level
		/// goes 10.5, 10.1, 10.1, and 10.1 &gt;= 10.1 triggers.
		/// </summary>
		private double trailingValue;

		/// <summary>
		/// Last quote seen; OnNewQuote compares against it so unchanged sides do not retrigger fill
		/// attempts.
		/// </summary>
		private Quote prevQuote;
		/// <summary>
		/// When true, a satisfied limit fills at the order's Price instead of the observed market
		/// price.
		/// </summary>
		private bool fillAtLimitPrice;
		/// <summary>
		/// When true, a triggered stop fills at StopPx instead of the observed market price.
		/// </summary>
		private bool fillAtStopPrice;

		/// <summary>
		/// Sum of trade sizes printed at the limit price before the first fill, counted against
		/// TradeVolumeDelay in GetFillQty.
		/// </summary>
		private int tradeVolume;
		/// <summary>
		/// True once no further volume has to trade ahead of this order, either because the delay
		/// is zero or because tradeVolume exceeded it.
		/// </summary>
		private bool volumeDelayPassed;
		/// <summary>
		/// Tolerance used by Compare: differences smaller than 1e-8 count as equal.
		/// </summary>
		private double epsilon;

	    /// <summary>
	    /// Yields null when order is not a SingleOrder.
	    /// </summary>
	    internal SingleOrder GetSingleOrder()
	    {
	        return order as SingleOrder;
	    }

        /// <summary>
        /// Takes the provider defaults, seeds the trailing level, registers under ClOrdID and
        /// activates. Registration comes before Activate, so a final fill during Activate can
        /// remove the entry again.
        /// </summary>
        public SimulatedOrderFiller(SimulationExecutionProvider provider, FIXNewOrderSingle order)
		{
			// An empty quote is kept if the instrument has no current quote, so OnNewQuote always
			// has something to compare against.
			this.prevQuote = new Quote();
			this.epsilon = 1e-08;

			this.provider = provider;
			this.order = order;
	
			this.fillOnBarMode = provider.FillOnBarMode;
			this.fillAtLimitPrice = provider.FillAtLimitPrice;
			this.fillAtStopPrice = provider.FillAtStopPrice;

			// With a zero delay GetFillQty skips the volume-counting step entirely.
			if(order.TradeVolumeDelay == 0)
				this.volumeDelayPassed = true;
			
			// This if has no braces, so the switch below is its body: trailingValue is seeded, and
			// an unknown side throws, only for TrailingStop and TrailingStopLimit orders.
			if (((((NewOrderSingle)(order as SingleOrder)).OrdType) == OrdType.TrailingStop) || (((NewOrderSingle)(order as SingleOrder)).OrdType) == OrdType.TrailingStopLimit)

			switch (((NewOrderSingle)(order as SingleOrder)).Side)
			{
				case Side.Buy:
				case Side.BuyCover:
					// Starting at the extreme makes the first Math.Min pick price + TrailingAmt.
					this.trailingValue = double.MaxValue;
					break;

				case Side.Sell:
				case Side.SellShort:
					this.trailingValue = double.MinValue;
					break;

				default:
					throw new NotSupportedException("Unknown OrderSide: " + order.Side.ToString());
			}

            // Keyed by ClOrdID; ExpireOrder removes by ClOrdID, ReplaceOrder by the request's
            // OrigClOrdID.
            provider.fillers.Add(order.ClOrdID,this);
            Activate();
		}
        /// <summary>
        /// Runs at creation and, through a new filler, after each replace. It checks the data
        /// already on the instrument before waiting for new events.
        /// </summary>
        private void Activate()
		{
			if(order is SingleOrder)
			{
				SingleOrder singleOrder = order as SingleOrder;

				// update FIXOrder
				if (singleOrder.ContainsField(11201)) {
					fillOnBarMode = (FillOnBarMode)singleOrder.FillOnBarMode;
				}

				Instrument instrument = singleOrder.Instrument;

				bool open;
				// open marks stop-type orders that have not yet triggered. For them the Trigger*
				// flags choose which data sources count; for every other order the Fill* flags do.
				// GetFillQty and GetFillPrice repeat this test.
				if (singleOrder.IsStopLimitReady == false && 
					(((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStop || ((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStopLimit || ((NewOrderSingle)singleOrder).OrdType == OrdType.StopLimit)) 
					open = true;
				else
					open = false;

				// Market
				if (((NewOrderSingle)singleOrder).OrdType == OrdType.Market)
				{
					// Since && binds tighter than ||, this reads (FillOnQuote and not open) or
					// (TriggerOnQuote and open); the later source checks follow the same pattern.
					if (provider.FillOnQuote && !open || provider.TriggerOnQuote && open)
						if(provider.FillOnQuoteMode == FillOnQuoteMode.LastQuote)
							this.TryFill(instrument.Quote, null, null);

					if (provider.FillOnTrade && !open || provider.TriggerOnTrade && open)
						if(provider.FillOnTradeMode == FillOnTradeMode.LastTrade)
							this.TryFill(null, instrument.Trade, null);

					// A market order fills on the current bar only in LastBarClose mode or when
					// forced to market, and only if the bar's type and size pass BarFilter.
					if (instrument.Bar != null && (provider.FillOnBar && !open || provider.TriggerOnBar && open) &&
						(fillOnBarMode == FillOnBarMode.LastBarClose || singleOrder.ForceMarketOrder))
						if (provider.BarFilter.Contains(instrument.Bar.BarType, instrument.Bar.Size))
					this.TryFill(null, null, instrument.Bar);
				}
				// NonMarket
				else
				{
					// Quote and trade go through TryFill; the bar close skips TryFill and goes
					// straight to CheckPrice with the full OrderQty.
					if (instrument.Quote != null)
						if (provider.FillOnQuote && !open || provider.TriggerOnQuote && open)
							if(provider.FillOnQuoteMode == FillOnQuoteMode.LastQuote)
								this.TryFill(instrument.Quote, null, null);

					if (instrument.Trade != null)
						if (provider.FillOnTrade && !open || provider.TriggerOnTrade && open)
							if(provider.FillOnTradeMode == FillOnTradeMode.LastTrade)
								this.TryFill(null, instrument.Trade, null);

					if (instrument.Bar != null)
						if (provider.FillOnBar && !open || provider.TriggerOnBar && open)
							if (provider.BarFilter.Contains(instrument.Bar.BarType, instrument.Bar.Size))
								if(fillOnBarMode == FillOnBarMode.LastBarClose)
								{
									double price = instrument.Bar.Close;
									// A zero close is treated as no data.
									if (price != 0.0)
										this.CheckPrice(price, order.OrderQty);
								}
				}

				// A partial fill leaves slippage false, so the order still subscribes for its
				// remainder.
				if (this.slippage == false)
				{
					if (provider.FillOnQuote || provider.TriggerOnQuote)
						instrument.NewQuote += new QuoteEventHandler(this.OnNewQuote);

					if (provider.FillOnTrade || provider.TriggerOnTrade)
						instrument.NewTrade += new TradeEventHandler(this.OnNewTrade);

					// Seeding prevQuote with the live quote stops the first event from firing
					// unless a side actually changed.
					if (instrument.Quote != null)
						prevQuote = instrument.Quote;

					// Orders forced to market listen to both bar events. Market orders pick one
					// event by bar mode. Other orders take both: OnNewBar tests the bar's high/low
					// range and OnNewBarOpen tests the open price.
					if (provider.FillOnBar || provider.TriggerOnBar)
						if (singleOrder.ForceMarketOrder)
							{
								instrument.NewBar += new BarEventHandler(this.OnNewBar);
								instrument.NewBarOpen += new BarEventHandler(this.OnNewBarOpen);
							}
						else
						{
							if ((((NewOrderSingle)singleOrder).OrdType) == OrdType.Market)
								switch (fillOnBarMode)
								{
									case FillOnBarMode.LastBarClose:
									case FillOnBarMode.NextBarClose:
										instrument.NewBar += new BarEventHandler(this.OnNewBar);
										break;

									case FillOnBarMode.NextBarOpen:
										instrument.NewBarOpen += new BarEventHandler(this.OnNewBarOpen);
										break;
								}
							else
							{
								instrument.NewBar += new BarEventHandler(this.OnNewBar);
								instrument.NewBarOpen += new BarEventHandler(this.OnNewBarOpen);
							}
						} 

					// A reminder at ExpireTime calls ExpireOrder.
					if(order.TimeInForce == '6')
						Clock.AddReminder(new ReminderEventHandler(this.OnReminder), order.ExpireTime, null);
				}
			}
		}

        /// <summary>
        /// Removal works with fresh delegates because C# delegate equality compares target and
        /// method. Removing a handler that was never attached leaves the event unchanged.
        /// </summary>
        private void Unsubscribe()
		{
			SingleOrder singleOrder = order as SingleOrder;
			Instrument instrument = singleOrder.Instrument;

			instrument.NewQuote -= new QuoteEventHandler(this.OnNewQuote);
			instrument.NewTrade -= new TradeEventHandler(this.OnNewTrade);
			instrument.NewBar -= new BarEventHandler(this.OnNewBar);
			instrument.NewBarOpen -= new BarEventHandler(this.OnNewBarOpen);

			if(order.TimeInForce == '6')
				Clock.RemoveReminder(new ReminderEventHandler(this.OnReminder));
		}

		/// <summary>
		/// Fires at the order's ExpireTime.
		/// </summary>
		private void OnReminder(ReminderEventArgs o)
		{
			this.ExpireOrder();
		}

		/// <summary>
		/// Returns the quantity to fill for this event, and TryFill skips the event when it is 0.
		/// With PartialFills it is taken from the quote's opposite side or from the trade size;
		/// otherwise it is the full OrderQty, which FillOrder caps at LeavesQty.
		/// </summary>
		private double GetFillQty(SingleOrder singleOrder, Quote quote, Trade trade, Bar bar)
		{
			bool open;
			if (singleOrder.IsStopLimitReady == false && 
				(((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStop || ((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStopLimit || ((NewOrderSingle)singleOrder).OrdType == OrdType.StopLimit)) 
				open = true;
			else
				open = false;
            
            // Normally a buy takes AskSize and a sell BidSize. When FillAtWorstQuoteRate is set
            // and the quote is crossed (Bid > Ask), the sides swap, matching the prices
            // GetFillPrice chooses. A non-positive size falls through to the trade logic.
            if (quote != null && provider.PartialFills)
            {
                if ((provider.FillOnQuote && !open || provider.TriggerOnQuote && open) && (!provider.FillAtWorstQuoteRate || quote.Bid <= quote.Ask))
                    switch (((NewOrderSingle)singleOrder).Side)
                    {
                        case Side.Buy:
                        case Side.BuyCover:
                            if (quote.AskSize > 0)
                                return quote.AskSize;
                            break;

                        case Side.Sell:
                        case Side.SellShort:
                            if (quote.BidSize > 0)
                                return quote.BidSize;
                            break;

                        default:
                            return order.OrderQty;
                    }
                else if ((provider.FillOnQuote && !open || provider.TriggerOnQuote && open) && provider.FillAtWorstQuoteRate && quote.Bid > quote.Ask)
                    switch (((NewOrderSingle)singleOrder).Side)
                    {
                        case Side.Buy:
                        case Side.BuyCover:
                            if (quote.BidSize > 0)
                                return quote.BidSize;
                            break;

                        case Side.Sell:
                        case Side.SellShort:
                            if (quote.AskSize > 0)
                                return quote.AskSize;
                            break;

                        default:
                            return order.OrderQty;
                    }
            }

			if (provider.FillOnTrade && !open || provider.TriggerOnTrade && open)
			if(trade != null)
			{
			    // Volume delay applies only to limit-style orders with no fills yet, a trade
			    // within 0.001 of the limit, and the delay not yet passed. Example: delay 500,
			    // trades of 300 then 400 at the limit. The first returns 0 (total 300); the second
			    // makes 700 > 500 and returns 200 with PartialFills, otherwise the full OrderQty.
			    if(((NewOrderSingle)singleOrder).OrdType == OrdType.Limit || ((((NewOrderSingle)singleOrder).OrdType == OrdType.StopLimit || ((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStopLimit) && singleOrder.IsStopLimitReady == true))
				    if(singleOrder.CumQty == 0 && Math.Abs(trade.Price - (((NewOrderSingle)singleOrder).Price)) < 0.001 && (((NewOrderSingle)singleOrder).TradeVolumeDelay != 0 && this.volumeDelayPassed != true))
						{
							this.tradeVolume = this.tradeVolume + trade.Size;

							if(this.tradeVolume > (((NewOrderSingle)singleOrder).TradeVolumeDelay))
							{
								this.volumeDelayPassed = true;

								if(provider.PartialFills)
									return this.tradeVolume - (((NewOrderSingle)singleOrder).TradeVolumeDelay);
								else
									return order.OrderQty;
							}
							else
								return 0;
						}

				// With PartialFills each trade fills at most its own size.
				if (provider.PartialFills)
					return trade.Size;
			}

			return order.OrderQty;
		}
		
        /// <summary>
        /// Takes the first price that applies, in this order: the strategy price, the quote, the
        /// trade, the bar. A result of 0 means no price, and TryFill then does nothing.
        /// </summary>
        private double GetFillPrice(Quote quote, Trade trade, Bar bar)
		{
			SingleOrder singleOrder = order as SingleOrder;

            // An order carrying field 11103 with StrategyFill set bypasses market data entirely.
            if (singleOrder.ContainsField(11103))
                if (singleOrder.StrategyFill)
                    return singleOrder.StrategyPrice; 

			bool open;
			if (singleOrder.IsStopLimitReady == false && 
				(((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStop || ((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStopLimit || ((NewOrderSingle)singleOrder).OrdType == OrdType.StopLimit)) 
				open = true;
			else
				open = false;

			// A buy normally pays Ask and a sell receives Bid; a zero side breaks out to try the
			// trade. With FillAtWorstQuoteRate and a crossed quote the sides swap. Example: Bid
			// 10.2, Ask 10.0 gives a buy 10.2 and a sell 10.0.
			if (quote != null)
				if (provider.FillOnQuote && !open || provider.TriggerOnQuote && open)
					if (!provider.FillAtWorstQuoteRate || quote.Bid <= quote.Ask)
						switch (((NewOrderSingle)singleOrder).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								if (quote.Ask == 0) break;
								return quote.Ask;

							case Side.Sell:
							case Side.SellShort:
								if (quote.Bid == 0) break;
								return quote.Bid;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)singleOrder).Side.ToString());
						}
					else
						switch (((NewOrderSingle)singleOrder).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								if (quote.Bid != 0) 
									return quote.Bid;
								break;
				
							case Side.Sell:
							case Side.SellShort:
								if (quote.Ask != 0) 
									return quote.Ask;
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)singleOrder).Side.ToString());
						}
			
			// Reached when the quote gave no price or did not apply.
			if (trade != null)
				if (provider.FillOnTrade && !open || provider.TriggerOnTrade && open)
					if (trade.Price != 0)
						return trade.Price;

			if (bar != null)
				if (provider.FillOnBar && !open || provider.TriggerOnBar && open)
				{
                    // A "Reverse" strategy component fills bar events at StrategyPrice.
                    if (singleOrder.StrategyComponent == "Reverse")
                        return singleOrder.StrategyPrice; 

					// Orders forced to market take the close, falling back to the open when the
					// close is zero.
					if (singleOrder.ForceMarketOrder)
					{
						if (bar.Close != 0)
							return bar.Close;

						if (bar.Open != 0)
							return bar.Open;
					}

					// Any bar mode not listed here falls through to 0.
					switch (fillOnBarMode)
					{
						case FillOnBarMode.LastBarClose:
						case FillOnBarMode.NextBarClose:
							return bar.Close;

						case FillOnBarMode.NextBarOpen:
							return bar.Open;
					}
				}

			return 0;
		}


		/// <summary>
		/// Acts only while the order is New, Pending_New, Replaced or PartiallyFilled. Market
		/// orders and triggered TrailingStops fill directly at the found price; every other order
		/// goes to CheckPrice, which may fill or only arm a trigger.
		/// </summary>
		private void TryFill(Quote quote, Trade trade, Bar bar)
		{
			SingleOrder singleOrder = order as SingleOrder;

			if (singleOrder.OrdStatus == OrdStatus.New || singleOrder.OrdStatus == OrdStatus.Pending_New || singleOrder.OrdStatus == OrdStatus.Replaced || singleOrder.OrdStatus == OrdStatus.PartiallyFilled)
			{
				double price = this.GetFillPrice(quote, trade, bar);
				// Both values are computed before the zero check, so GetFillQty's trade-volume
				// counting runs even when no price was found.
				double qty = this.GetFillQty(singleOrder, quote, trade, bar);

				if (price == 0 || qty == 0)
					return;
				
				if (((NewOrderSingle)singleOrder).OrdType == OrdType.Market || (((NewOrderSingle)singleOrder).OrdType == OrdType.TrailingStop && singleOrder.IsStopLimitReady == true))
				{
					FillOrder(price, qty);
					return;
				}

				this.CheckPrice(price, qty); 
			}

		}
		
        /// <summary>
        /// Emits a partial fill when size is below LeavesQty, otherwise a final fill of exactly
        /// LeavesQty. It reads o.CumQty, o.AvgPx and o.LeavesQty but does not write them.
        /// </summary>
        private void FillOrder(double price, double size)
		{
			SingleOrder o = order as SingleOrder;

			if (o.IsDone)
				return;

			// Example: CumQty 30 at AvgPx 10, LeavesQty 70, fill 20 at 11. The report shows AvgPx
			// (300 + 220) / 50 = 10.4, CumQty 50, LeavesQty 50.
			if (size < o.LeavesQty)
			{

				this.slippage = false;

				ExecutionReport report = new ExecutionReport();
				report.TransactTime = Clock.Now;
				report.ClOrdID = ((NewOrderSingle)o).ClOrdID;
				report.ExecType = ExecType.Partial_Fill;
				report.OrdStatus = OrdStatus.PartiallyFilled;

				report.Symbol = ((NewOrderSingle)o).Symbol;
				report.Side = ((NewOrderSingle)o).Side;
				report.OrdType = ((NewOrderSingle)o).OrdType;

				// Volume-weighted average of the earlier fills and this one.
				report.AvgPx = (o.AvgPx * o.CumQty + price * size) / (o.CumQty + size);
				report.OrderQty = ((NewOrderSingle)o).OrderQty;
				report.LastQty = size;
				report.CumQty = o.CumQty + size;
				report.LeavesQty = o.LeavesQty - size;
				report.LastPx = price;

				report.Price = ((NewOrderSingle)o).Price;
				report.StopPx = ((NewOrderSingle)o).StopPx;
				report.SecurityType = ((NewOrderSingle)o).SecurityType;
				report.SecurityExchange = ((NewOrderSingle)o).SecurityExchange;
				report.Currency = ((NewOrderSingle)o).Currency;
				report.Text = ((NewOrderSingle)o).Text;
                
                // Commission is computed from the report before the slippage provider rewrites
                // AvgPx.
                FIXCommissionData d = provider.CommissionProvider.GetCommissionData(report, o);
				report.CommType = FIXCommType.FromFIX(d.CommType);
                report.Commission = d.Commission;
                
                // The slippage provider's execution price replaces the averaged price on the
                // report.
                report.AvgPx = provider.SlippageProvider.GetExecutionPrice(report);

                provider.EmitExecutionReport(report);
			}
			else
			{
				// Deregisters first so no further events reach this filler. slippage = true stops
				// a surrounding Activate from subscribing again.
				this.Unsubscribe();
				provider.fillers.Remove(order.ClOrdID);

				this.slippage = true;

				// Clamping means an oversized fill never overfills. Example: LeavesQty 50 and size
				// 80 fills 50.
				size = o.LeavesQty;

				ExecutionReport report = new ExecutionReport();
				report.TransactTime = Clock.Now;
				report.ClOrdID = ((NewOrderSingle)o).ClOrdID;
				report.ExecType = ExecType.Fill;
				report.OrdStatus = OrdStatus.Filled;

				report.Symbol = ((NewOrderSingle)o).Symbol;
				report.Side = ((NewOrderSingle)o).Side;
				report.OrdType = ((NewOrderSingle)o).OrdType;
				
				report.AvgPx = (((o.AvgPx * o.CumQty) + (price * size)) / (o.CumQty + size));
				report.OrderQty = ((NewOrderSingle)o).OrderQty;
				report.LastQty = o.LeavesQty;
				report.CumQty = ((NewOrderSingle)o).OrderQty;
				report.LeavesQty = 0;
				report.LastPx = price;

				report.Price = ((NewOrderSingle)o).Price;
				report.StopPx = ((NewOrderSingle)o).StopPx;
				report.SecurityType = ((NewOrderSingle)o).SecurityType;
				report.SecurityExchange = ((NewOrderSingle)o).SecurityExchange;
				report.Currency = ((NewOrderSingle)o).Currency;
				report.Text = ((NewOrderSingle)o).Text;

                FIXCommissionData d = provider.CommissionProvider.GetCommissionData(report, o);
				report.CommType = FIXCommType.FromFIX(d.CommType);
                report.Commission = d.Commission;
                
                report.AvgPx = provider.SlippageProvider.GetExecutionPrice(report);

                provider.EmitExecutionReport(report);
			}
		}
		
        /// <summary>
        /// Cancels the order with a report that keeps its current CumQty, AvgPx and LeavesQty;
        /// OrigClOrdID repeats ClOrdID. The reminder set in Activate calls this.
        /// </summary>
        internal void ExpireOrder()
		{
			// delete order
			this.Unsubscribe();

            provider.fillers.Remove(order.ClOrdID);

			SingleOrder singleOrder = order as SingleOrder;

			ExecutionReport cancelReport = new ExecutionReport();
			cancelReport.TransactTime = Clock.Now;
			cancelReport.ClOrdID = ((NewOrderSingle)singleOrder).ClOrdID;
			cancelReport.OrigClOrdID = ((NewOrderSingle)singleOrder).ClOrdID;
			cancelReport.ExecType = ExecType.Cancelled;
			cancelReport.OrdStatus = OrdStatus.Cancelled;

			cancelReport.Symbol = ((NewOrderSingle)singleOrder).Symbol;
			cancelReport.Side = ((NewOrderSingle)singleOrder).Side;
			cancelReport.OrdType = ((NewOrderSingle)singleOrder).OrdType;
			cancelReport.AvgPx = singleOrder.AvgPx;
			cancelReport.LeavesQty = singleOrder.LeavesQty;
			cancelReport.CumQty = singleOrder.CumQty;
			cancelReport.OrderQty = ((NewOrderSingle)singleOrder).OrderQty;
			cancelReport.Price = ((NewOrderSingle)singleOrder).Price;
			cancelReport.StopPx = ((NewOrderSingle)singleOrder).StopPx;
			cancelReport.Currency = ((NewOrderSingle)singleOrder).Currency;
			cancelReport.Text = ((NewOrderSingle)singleOrder).Text;

            provider.EmitExecutionReport(cancelReport);
		}

		/// <summary>
		/// Reports the replace using the request's values, with LeavesQty = new OrderQty - CumQty
		/// (new 150 with 40 filled leaves 110). It then builds a new filler on the same order
		/// object. That filler registers under the order's ClOrdID and re-runs Activate with the
		/// order's current fields.
		/// </summary>
		internal void ReplaceOrder(FIXOrderCancelReplaceRequest x)
		{
			// delete order
			this.Unsubscribe();
			provider.fillers.Remove(x.OrigClOrdID);

			SingleOrder singleOrder = order as SingleOrder;

			ExecutionReport replaceReport = new ExecutionReport();
			replaceReport.TransactTime = Clock.Now;
			replaceReport.ClOrdID = x.ClOrdID;
			replaceReport.OrigClOrdID = x.OrigClOrdID;
			replaceReport.ExecType = ExecType.Replaced;
			replaceReport.OrdStatus = OrdStatus.Replaced;

			replaceReport.Symbol = ((NewOrderSingle)singleOrder).Symbol;
			replaceReport.Side = ((NewOrderSingle)singleOrder).Side;
			replaceReport.OrdType = FIXOrdType.FromFIX(x.OrdType);
			replaceReport.CumQty = singleOrder.CumQty;
			replaceReport.OrderQty = x.OrderQty;
			replaceReport.LeavesQty = x.OrderQty - singleOrder.CumQty;
			replaceReport.AvgPx = singleOrder.AvgPx;
			replaceReport.Price = x.Price;
			replaceReport.StopPx = x.StopPx;
			replaceReport.TrailingAmt = x.TrailingAmt;
			replaceReport.Currency = ((NewOrderSingle)singleOrder).Currency;
			replaceReport.TimeInForce = FIXTimeInForce.FromFIX(x.TimeInForce);
			replaceReport.Text = ((NewOrderSingle)singleOrder).Text;

            provider.EmitExecutionReport(replaceReport);

			SimulatedOrderFiller simulationOrder = new SimulatedOrderFiller(provider, singleOrder);				
		}
		
        #region Event Handlers

		/// <summary>
		/// Calls TryFill only when the side this order trades against changed price or size since
		/// prevQuote. Buys normally watch the ask and sells the bid. When FillAtWorstQuoteRate is
		/// off and both quotes are crossed, buys watch the bid and sells the ask.
		/// </summary>
		private void OnNewQuote(object sender, QuoteEventArgs e)
		{
			SingleOrder o = order as SingleOrder;
	    
			Quote newQuote = e.Quote;
            
			if ((provider.FillAtWorstQuoteRate || prevQuote.Bid <= prevQuote.Ask || newQuote.Bid <= newQuote.Ask) == true)
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						if (newQuote.Ask != prevQuote.Ask || newQuote.AskSize != prevQuote.AskSize)
							this.TryFill(newQuote, null, null);
						break;

					case Side.Sell:
					case Side.SellShort:
						if (newQuote.Bid != prevQuote.Bid || newQuote.BidSize != prevQuote.BidSize)
							this.TryFill(newQuote, null, null);
						break;
			}
			else
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						if (newQuote.Bid != prevQuote.Bid || newQuote.BidSize != prevQuote.BidSize)
							this.TryFill(newQuote, null, null);
						break;

					case Side.Sell:
					case Side.SellShort:
						if (newQuote.Ask != prevQuote.Ask || newQuote.AskSize != prevQuote.AskSize)
							this.TryFill(newQuote, null, null);
						break;
				}
					

			// Updated after TryFill, even when that call completed the order.
			prevQuote = newQuote;
		}

		private void OnNewTrade(object sender, TradeEventArgs e)
		{
			this.TryFill(null, e.Trade, null);
		}

		/// <summary>
		/// Market orders go to TryFill. Other orders are checked against the bar's range, but only
		/// when FillOnBar is set, since TriggerOnBar alone does not reach this branch. Fills use
		/// the full OrderQty, which FillOrder caps at LeavesQty.
		/// </summary>
		private void OnNewBar(object sender, BarEventArgs e)
		{
            if (!provider.BarFilter.Contains(e.Bar.BarType, e.Bar.Size))
                return;

            SingleOrder o = order as SingleOrder;
            
			if (((NewOrderSingle)o).OrdType == OrdType.Market)
			{
				this.TryFill(null, null, e.Bar);
				return;
			}
			
			if (e.Bar != null)
				if (provider.FillOnBar)
				{
					// A buy limit is reached if the bar traded down to Price (Low <= Price), a
					// sell limit if it traded up to it; the fill is at the limit Price.
					if (((NewOrderSingle)o).OrdType == OrdType.Limit || ((((NewOrderSingle)o).OrdType == OrdType.TrailingStopLimit || ((NewOrderSingle)o).OrdType == OrdType.StopLimit) && o.IsStopLimitReady == true))
						switch (((NewOrderSingle)o).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								if (e.Bar.Low <= (((NewOrderSingle)o).Price))
									this.FillOrder((((NewOrderSingle)o).Price), (((NewOrderSingle)o).OrderQty));
								break;

							case Side.Sell:
							case Side.SellShort:
								if (e.Bar.High >= (((NewOrderSingle)o).Price))
									this.FillOrder((((NewOrderSingle)o).Price), (((NewOrderSingle)o).OrderQty));
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
						}

					// A buy stop triggers if High reached StopPx, a sell stop if Low did; the fill
					// is at StopPx.
					if (((NewOrderSingle)o).OrdType == OrdType.Stop)
						switch (((NewOrderSingle)o).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								if (e.Bar.High >= (((NewOrderSingle)o).StopPx))
									this.FillOrder((((NewOrderSingle)o).StopPx), (((NewOrderSingle)o).OrderQty));
								break;

							case Side.Sell:
							case Side.SellShort:
								if (e.Bar.Low <= (((NewOrderSingle)o).StopPx))
									this.FillOrder((((NewOrderSingle)o).StopPx), (((NewOrderSingle)o).OrderQty));
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
						}

					// The level tightens from the bar's extreme, then the opposite extreme is
					// tested. Example buy: TrailingAmt 1, level 12, bar Low 10 and High 11.5. The
					// level becomes min(12, 11) = 11, and 11.5 >= 11 fills at 11.
					if (((NewOrderSingle)o).OrdType == OrdType.TrailingStop)
						switch (((NewOrderSingle)o).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								trailingValue = Math.Min(trailingValue, (e.Bar.Low + ((NewOrderSingle)o).TrailingAmt));
								if (this.Compare(e.Bar.High, trailingValue, epsilon) >= 0)
									this.FillOrder(trailingValue, ((NewOrderSingle)o).OrderQty);
								break;

							case Side.Sell:
							case Side.SellShort:
								trailingValue = Math.Max(trailingValue, (e.Bar.High - ((NewOrderSingle)o).TrailingAmt));
								if (this.Compare(e.Bar.Low, trailingValue, epsilon) <= 0)
									this.FillOrder(trailingValue, ((NewOrderSingle)o).OrderQty);
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
						}

					// On trigger StopPx moves to trailingValue, and Price keeps its distance via
					// step = StopPx - Price. Example: StopPx 11, Price 11.2, trigger at 10.5 gives
					// StopPx 10.5, Price 10.7. Nothing fills on this bar, because the limit test
					// above already ran.
					if (((NewOrderSingle)o).OrdType == OrdType.TrailingStopLimit && o.IsStopLimitReady == false)
						switch (((NewOrderSingle)o).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								trailingValue = Math.Min(trailingValue, (e.Bar.Low + ((NewOrderSingle)o).TrailingAmt));
								if (this.Compare(e.Bar.High, trailingValue, epsilon) >= 0)
								{
									double step = ((NewOrderSingle)o).StopPx - ((NewOrderSingle)o).Price;
									((NewOrderSingle)o).StopPx = trailingValue;
									((NewOrderSingle)o).Price = trailingValue - step;
									o.IsStopLimitReady = true;
								}
								break;

							case Side.Sell:
							case Side.SellShort:
								trailingValue = Math.Max(trailingValue, (e.Bar.High - ((NewOrderSingle)o).TrailingAmt));
								if (this.Compare(e.Bar.Low, trailingValue, epsilon) <= 0)
								{
									double step = ((NewOrderSingle)o).StopPx - ((NewOrderSingle)o).Price;
									((NewOrderSingle)o).StopPx = trailingValue;
									((NewOrderSingle)o).Price = trailingValue - step;
									o.IsStopLimitReady = true;
								}
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
						}

					// Arming only sets IsStopLimitReady; later events treat the order as a limit.
					if (((NewOrderSingle)o).OrdType == OrdType.StopLimit && o.IsStopLimitReady == false)
						switch (((NewOrderSingle)o).Side)
						{
							case Side.Buy:
							case Side.BuyCover:
								if (e.Bar.High >= (((NewOrderSingle)o).StopPx))
								{
									o.IsStopLimitReady = true;
									return;
								}
								break; 

							case Side.Sell:
							case Side.SellShort:
								if (e.Bar.Low <= (((NewOrderSingle)o).StopPx))
								{
									o.IsStopLimitReady = true;
								    return;
								}
								break;

							default:
								throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
						}
				}
		}

		/// <summary>
		/// Feeds the bar's open price into CheckPrice with the full OrderQty; as in OnNewBar,
		/// non-market orders need FillOnBar.
		/// </summary>
		private void OnNewBarOpen(object sender, BarEventArgs e)
		{
            if (!provider.BarFilter.Contains(e.Bar.BarType, e.Bar.Size))
                return;

            SingleOrder o = order as SingleOrder;

			if (((NewOrderSingle)o).OrdType == OrdType.Market)
			{
				this.TryFill(null, null, e.Bar);
				return;
			}
			
			if (e.Bar != null)
				if (provider.FillOnBar)
				{

					double price = e.Bar.Open;

					if (price != 0)
						this.CheckPrice(price, ((NewOrderSingle)o).OrderQty);
				}
		}

		#endregion
		
        /// <summary>
        /// Tests one observed price against the order's levels. It fills limits and plain stops and
        /// only arms stop-limit and trailing orders. A given order type can match more than one
        /// block only for TrailingStopLimit and StopLimit orders that are still unarmed.
        /// </summary>
        private void CheckPrice(double price, double size)
		{
			SingleOrder o = order as SingleOrder;

			// Precedence makes this Limit, or StopLimit/TrailingStopLimit already armed. Example
			// buy limit 10 at price 9.8: fills at 10 when fillAtLimitPrice is set, otherwise at
			// 9.8.
			if (((((NewOrderSingle)o).OrdType) == OrdType.Limit || ((((NewOrderSingle)o).OrdType) == OrdType.StopLimit || ((NewOrderSingle)o).OrdType == OrdType.TrailingStopLimit) && o.IsStopLimitReady == true))
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						if (price <= (((NewOrderSingle)o).Price))
							if (this.fillAtLimitPrice == true)
								FillOrder((((NewOrderSingle)o).Price), size);
							else
								FillOrder(price, size);
						break;

					case Side.Sell:
					case Side.SellShort:
						if (price >= (((NewOrderSingle)o).Price))
							if (this.fillAtLimitPrice == true)
								FillOrder((((NewOrderSingle)o).Price), size);
							else
								FillOrder(price, size);
						break;

					default:
						throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
				}
	
			// A buy stop triggers at or above StopPx and a sell stop at or below it; the fill is
			// at StopPx or at the observed price, depending on fillAtStopPrice.
			if (((NewOrderSingle)o).OrdType == OrdType.Stop)
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						if (price >= (((NewOrderSingle)o).StopPx))
							if (this.fillAtStopPrice == true)
								FillOrder(((NewOrderSingle)o).StopPx, size);
							else
								FillOrder(price, size);
						break;

					case Side.Sell:
					case Side.SellShort:
						if (price <= (((NewOrderSingle)o).StopPx))
							if (this.fillAtStopPrice == true)
								FillOrder(((NewOrderSingle)o).StopPx, size);
							else
								FillOrder(price, size);
						break;

					default:
						throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
				}
			
			// A TrailingStop is only armed here. Once IsStopLimitReady is set, open becomes false
			// and TryFill fills it as a market order on a later quote or trade. Compare's
			// tolerance lets a price equal to the level trigger.
			if (((NewOrderSingle)o).OrdType == OrdType.TrailingStop)
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						trailingValue = Math.Min(trailingValue, price + ((NewOrderSingle)o).TrailingAmt);
						if (this.Compare(price, trailingValue, epsilon) >= 0)
						{
							Console.WriteLine(Clock.Now+" trailing stop event event "+((NewOrderSingle)o).Text+" !!!!!!!!!!!!!!!!!!!!!!!!!");
							o.IsStopLimitReady = true;
						}
						break;

					case Side.Sell:
					case Side.SellShort:
						trailingValue = Math.Max(trailingValue, price - ((NewOrderSingle)o).TrailingAmt);
						if (this.Compare(price, trailingValue, epsilon) <= 0)
						{
							Console.WriteLine(Clock.Now+" trailing stop event event "+((NewOrderSingle)o).Text+" !!!!!!!!!!!!!!!!!!!!!!!!!");
							o.IsStopLimitReady = true;  
						}
						break;

					default:
						throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
				}
			
			// Same shift as the bar version, but the new StopPx and Price are rounded to 6
			// decimals.
			if (((NewOrderSingle)o).OrdType == OrdType.TrailingStopLimit && o.IsStopLimitReady == false)
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						trailingValue = Math.Min(trailingValue, price + ((NewOrderSingle)o).TrailingAmt);
						if (this.Compare(price, trailingValue, epsilon) >= 0)
						{
							double step = ((NewOrderSingle)o).StopPx - ((NewOrderSingle)o).Price;
							((NewOrderSingle)o).StopPx = Math.Round(trailingValue, 6);
							((NewOrderSingle)o).Price = Math.Round(trailingValue - step, 6);
							o.IsStopLimitReady = true;
						}
						break;

					case Side.Sell:
					case Side.SellShort:
						trailingValue = Math.Max(trailingValue, price - ((NewOrderSingle)o).TrailingAmt);
						if (this.Compare(price, trailingValue, epsilon) <= 0)
						{
							double step = ((NewOrderSingle)o).StopPx - ((NewOrderSingle)o).Price;
							((NewOrderSingle)o).StopPx = Math.Round(trailingValue, 6);
							((NewOrderSingle)o).Price = Math.Round(trailingValue - step, 6);
							o.IsStopLimitReady = true;
						}
						break;

					default:
						throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
				}

			// The return leaves the armed order unfilled until the next price arrives.
			if (((NewOrderSingle)o).OrdType == OrdType.StopLimit && o.IsStopLimitReady == false)
				switch (((NewOrderSingle)o).Side)
				{
					case Side.Buy:
					case Side.BuyCover:
						if (price >= (((NewOrderSingle)o).StopPx))
						{
							o.IsStopLimitReady = true;
							return;
						}
						break; 

					case Side.Sell:
					case Side.SellShort:
						if (price <= (((NewOrderSingle)o).StopPx))
						{
							o.IsStopLimitReady = true;
							return;
						}
						break;

					default:
						throw new NotSupportedException("Unknown OrderSide: " + ((NewOrderSingle)o).Side.ToString());
				}
		}

        /// <summary>
        /// Three-way comparison with tolerance: it returns 0 when |a - b| &lt; _maxPoints,
        /// otherwise the sign of a - b. Example: 10.1 and 10.1000000001 compare equal with epsilon
        /// 1e-8.
        /// </summary>
        int Compare(double a, double b, double _maxPoints)
		{
			if (Math.Abs(a - b) < _maxPoints)
				return 0;

			return Math.Sign(a - b);
		}


	}
}
