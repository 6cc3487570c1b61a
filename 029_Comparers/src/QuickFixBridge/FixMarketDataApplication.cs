/*
 * Connects the DrameTix FIX layer to QuickFIX 4.4 sessions for both market data and orders.
 * Outgoing market data requests become per-instrument subscriptions, tracked in two dictionaries
 * under quoteReqIDLocker. Incoming MassQuote sets are matched to those subscriptions by
 * QuoteSetID, applied to the instrument's book, and the resulting quotes are forwarded. Outgoing
 * orders are stored by ClOrdID before sending; execution reports are matched against them, missing
 * quantities and prices are filled from the stored values, and the entry is dropped once the order
 * reaches a final state. Logon messages get credentials picked by session, and logging out of the
 * price session discards every subscription.
 */
using System;
using System.Collections.Generic;
using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Instruments;
using DrameTix.SB;
using OrderEntry;
using QuoteFeed;

namespace QuickFixBridge
{
	internal class FixMarketDataApplication : QuickFIXApplication
	{
		/// <summary>
		/// Maps request ID to its depth record; instrumentToQuoteReqID below is the reverse index,
		/// and both are always changed together under quoteReqIDLocker.
		/// </summary>
		Dictionary<string, InstrumentDepthRecord> quoteRequests;
		Dictionary<Instrument, string> instrumentToQuoteReqID;

		/// <summary>
		/// Running counter read and advanced only by GenQuoteReqID.
		/// </summary>
		int quoteReqID = 1;
		object quoteReqIDLocker = new object();

		/// <summary>
		/// Orders sent on the order session that have not yet reported FILLED, CANCELED or
		/// REJECTED, keyed by ClOrdID.
		/// </summary>
		Dictionary<string, OrderValues> ordersDict;
		object ordersDictLocker = new object();

		// ********************************************************

		public FixMarketDataApplication()
		{
			quoteRequests = new Dictionary<string, InstrumentDepthRecord>();
			instrumentToQuoteReqID = new Dictionary<Instrument, string>();

			ordersDict = new Dictionary<string, OrderValues>();
		}

		public override void toAdmin(QuickFix.Message o, QuickFix.SessionID s)
		{
			base.toAdmin(o, s);

			// Tag 35 is MsgType; only Logon messages receive credentials.
			string msgType = o.getHeader().getString(35);
			if (msgType == QuickFix.MsgType.Logon)
			{
				// The provider must be a RenmebexFIX, otherwise the cast throws
				// InvalidCastException.
				RenmebexFIX renmebexProv = (RenmebexFIX)provider;

				if (IsPriceSession(s))
				{
					o.setField(new QuickFix.Username(renmebexProv.PriceUsername));
					o.setField(new QuickFix.Password(renmebexProv.PricePassword));
				}

				// The two checks are independent, so a session that passes both ends up with the
				// order credentials, which are set last.
				if (IsOrderSession(s))
				{
					o.setField(new QuickFix.Username(renmebexProv.OrderUsername));
					o.setField(new QuickFix.Password(renmebexProv.OrderPassword));
				}
			}
		}

		public override void onLogout(QuickFix.SessionID o)
		{
			base.onLogout(o);
			
			// Clearing both maps means a later subscribe for any instrument finds no record and
			// sends a fresh MarketDataRequest.
			if (IsPriceSession(o))
			{
				lock (quoteReqIDLocker)
				{
					quoteRequests.Clear();
					instrumentToQuoteReqID.Clear();
				}
			}
		}

		// ********************************************************

		protected override void OnSend(FIXMarketDataRequest o)
		{
			// bestPrice is true only when the first entry type is BID or OFFER and MarketDepth is
			// 1; for example OFFER with depth 5 leaves it false.
			bool bestPrice = false;

			if (o.NoMDEntryTypes > 0)
			{
				char mdEntryType = o.GetMDEntryTypesGroup(0).MDEntryType;

				if (mdEntryType == QuickFix.MDEntryType.BID ||
					mdEntryType == QuickFix.MDEntryType.OFFER)
				{
					if (o.MarketDepth == 1)
						bestPrice = true;
				}
			}

			for (int i = 0; i < o.NoRelatedSym; i++)
			{
				Instrument inst = InstrumentManager.Instruments[o.GetRelatedSymGroup(i).Symbol];

				string symbol = inst.GetSymbol(provider.Name);

				InstrumentDepthRecord req = null;

				string quoteReqID;
				bool reqExists;

				// reqExists ends up true only when the instrument has an ID and that ID still has
				// a record in quoteRequests.
				lock (quoteReqIDLocker)
				{
					reqExists = instrumentToQuoteReqID.TryGetValue(inst, out quoteReqID);
					if (reqExists)
					{
						reqExists = quoteRequests.TryGetValue(quoteReqID, out req);
					}
				}

				switch (o.SubscriptionRequestType)
				{
					case QuickFix.SubscriptionRequestType.SNAPSHOT_PLUS_UPDATES:
						// An existing subscription sends nothing new; it only raises the Quotes
						// flag for a best-price request.
						if (reqExists)
						{
							if (bestPrice)
								req.Quotes = true;
						}
						else
						{
							// The record is built with 1, and its Index is what goes out as
							// MarketDepth.
							req = new InstrumentDepthRecord(inst, 1);

							if (bestPrice)
								req.Quotes = true;

							quoteReqID = GenQuoteReqID();

							QuickFix44.MarketDataRequest mdr = new QuickFix44.MarketDataRequest();

							mdr.set(new QuickFix.MDReqID(quoteReqID));
							mdr.set(new QuickFix.SubscriptionRequestType(QuickFix.SubscriptionRequestType.SNAPSHOT_PLUS_UPDATES));
							mdr.set(new QuickFix.MarketDepth(req.Index));

							QuickFix44.MarketDataRequest.NoRelatedSym noRelatedSym = new QuickFix44.MarketDataRequest.NoRelatedSym();
							noRelatedSym.set(new QuickFix.Symbol(symbol));
							mdr.addGroup(noRelatedSym);

							// The ID is registered before sending so that a reject or MassQuote
							// arriving right after can be matched by the lookups in the handlers
							// below.
							lock (quoteReqIDLocker)
							{
								quoteRequests.Add(quoteReqID, req);
								instrumentToQuoteReqID.Add(inst, quoteReqID);
							}

							QuickFix.Session.sendToTarget(mdr, priceSessionID);
						}

						break;

					case QuickFix.SubscriptionRequestType.DISABLE_PREVIOUS_SNAPSHOT_PLUS_UPDATE_REQUEST:
						// Quotes is cleared only by a best-price request, and the unsubscribe goes
						// out only if Quotes is then false, so an unsubscribe without bestPrice on
						// a quoting subscription leaves it running.
						if (reqExists)
						{
							if (bestPrice)
								req.Quotes = false;
							if (!req.Quotes)
							{
								QuickFix44.MarketDataRequest mdr = new QuickFix44.MarketDataRequest();

								mdr.set(new QuickFix.MDReqID(quoteReqID));
								mdr.set(new QuickFix.SubscriptionRequestType(QuickFix.SubscriptionRequestType.DISABLE_PREVIOUS_SNAPSHOT_PLUS_UPDATE_REQUEST));
								mdr.set(new QuickFix.MarketDepth(req.Index));

								QuickFix44.MarketDataRequest.NoRelatedSym noRelatedSym = new QuickFix44.MarketDataRequest.NoRelatedSym();
								noRelatedSym.set(new QuickFix.Symbol(symbol));
								mdr.addGroup(noRelatedSym);

								QuickFix.Session.sendToTarget(mdr, priceSessionID);

								// Both maps drop the entry after the unsubscribe is sent, so the
								// same ID can later be handed out again by GenQuoteReqID.
								lock (quoteReqIDLocker)
								{
									quoteRequests.Remove(quoteReqID);
									instrumentToQuoteReqID.Remove(inst);
								}
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// A rejected request is removed from both maps so a later subscribe starts over; a reject
		/// for an unknown ID is ignored without any event.
		/// </summary>
		public override void onMessage(QuickFix44.MarketDataRequestReject o, QuickFix.SessionID s)
		{
			string quoteReqID = o.getMDReqID().getValue();

			InstrumentDepthRecord req;
			bool reqExists;

			lock (quoteReqIDLocker)
			{
				reqExists = quoteRequests.TryGetValue(quoteReqID, out req);
				if (reqExists)
				{
					quoteRequests.Remove(quoteReqID);
					instrumentToQuoteReqID.Remove((Instrument)req.Instrument);
				}
			}

			if (reqExists)
			{
				// Text is optional in the reject, so an empty string stands in when it is absent.
				string text = o.isSetText() ? o.getText().getValue() : string.Empty;

				DrameTix.FIX.MarketDataRequestReject record = new DrameTix.FIX.MarketDataRequestReject();

				record.MDReqID = quoteReqID;
				record.Text = text;

				OnMarketDataRequestReject(record);

				OnError(Res.GetString("ErrMarketDataRequestRejected"), req.Instrument, text);
			}
		}

		public override void onMessage(QuickFix44.MassQuote o, QuickFix.SessionID s)
		{
			// An acknowledgement is sent only when the MassQuote carries a QuoteID.
			if (o.isSetQuoteID()) //send quote ack
			{
				QuickFix44.MassQuoteAcknowledgement mqa = new QuickFix44.MassQuoteAcknowledgement();
				mqa.set(new QuickFix.QuoteID(o.getQuoteID().getValue()));
				QuickFix.Session.sendToTarget(mqa, priceSessionID);
			}

			// QuickFIX repeating groups are numbered from 1, hence the inclusive upper bound.
			for (int i = 1; i <= o.getNoQuoteSets().getValue(); i++)
			{
				QuickFix44.MassQuote.NoQuoteSets nqs = new QuickFix44.MassQuote.NoQuoteSets();

				o.getGroup((uint)i, nqs);

				string quoteSetID = nqs.getQuoteSetID().getValue();

				InstrumentDepthRecord req;
				bool mdrRecExist;

				lock (quoteReqIDLocker)
				{
					// The QuoteSetID is used as the request ID; sets for IDs not in quoteRequests
					// are skipped, though their group is still disposed.
					mdrRecExist = quoteRequests.TryGetValue(quoteSetID, out req);
				}

				if (mdrRecExist)
				{
					// Clearing first makes GetUpdates return only the changes made by this quote
					// set.
					req.Book.ClearUpdates();

					// populate quote entries
					for (int j = 1; j <= nqs.getNoQuoteEntries().getValue(); j++)
					{
						QuickFix44.MassQuote.NoQuoteSets.NoQuoteEntries nqe = new QuickFix44.MassQuote.NoQuoteSets.NoQuoteEntries();
						nqs.getGroup((uint)j, nqe);

						double? bidPrice = nqe.isSetBidSpotRate() ? nqe.getBidSpotRate().getValue() : (double?)null;
						double? offerPrice = nqe.isSetOfferSpotRate() ? nqe.getOfferSpotRate().getValue() : (double?)null;

						int? bidSize = nqe.isSetBidSize() ? (int?)nqe.getBidSize().getValue() : (int?)null;
						int? offerSize = nqe.isSetOfferSize() ? (int?)nqe.getOfferSize().getValue() : (int?)null;

						req.Book.UpdateQuote(nqe.getQuoteEntryID().getValue(), bidPrice, bidSize,
																			offerPrice, offerSize);
						nqe.Dispose();
					}

					// Every update from one set gets the same timestamp; only Quote objects are
					// forwarded, and only while the subscription's Quotes flag is set.
					IDataObject[] objects = req.Book.GetUpdates();

					DateTime now = Clock.Now;
					foreach (IDataObject o_q in objects)
					{
						o_q.DateTime = now;
						if (o_q is DrameTix.Data.Quote && req.Quotes)
							OnNewQuote(req.Instrument, (DrameTix.Data.Quote)o_q);
					}
				}

				nqs.Dispose();
			}
		}

		/// <summary>
		/// Produces an ID not currently in quoteRequests. For example, with the counter at 5 and
		/// "5" live, "5" is skipped and "6" is returned, leaving the counter at 7. The reset to 1
		/// runs only in the retry path, when a taken ID has just pushed the counter to 1000.
		/// </summary>
		string GenQuoteReqID()
		{
			string result;
			lock (quoteReqIDLocker)
			{
				while (true)
				{
					// Each ID is the running counter formatted as a decimal string; an
					// ID that is already live is skipped and the next counter value is tried.
					result = (quoteReqID++).ToString();
					if (!quoteRequests.ContainsKey(result))
						break;
					if (quoteReqID == 1000)
						quoteReqID = 1;
				}
			}
			return result;
		}

		// ********************************************************

		protected override void OnSend(DrameTix.FIX.NewOrderSingle o)
		{
			// The generic symbol selects the instrument, whose provider-specific symbol and
			// currency are what go on the wire.
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];

			QuickFix44.NewOrderSingle nos = new QuickFix44.NewOrderSingle();
			nos.set(new QuickFix.ClOrdID(o.ClOrdID));
			
			nos.set(new QuickFix.Account(o.Account));

			// SenderSubID (115) is a standard header field, filled from ClientID (109)
			nos.getHeader().setString(115, o.GetStringValue(109));

			nos.set(new QuickFix.SecondaryClOrdID(o.SecondaryClOrdID));
			nos.set(new QuickFix.Symbol(instrument.GetSymbol(provider.Name)));
			nos.set(new QuickFix.Currency(instrument.GetCurrency(provider.Name)));

			// Only Buy and Sell are mapped; any other side is rejected through Reject, and the
			// order is neither stored nor sent.
			switch (o.Side)
			{
				case DrameTix.FIX.Side.Buy:
					nos.set(new QuickFix.Side(QuickFix.Side.BUY));
					break;
				case DrameTix.FIX.Side.Sell:
					nos.set(new QuickFix.Side(QuickFix.Side.SELL));
					break;
				default:
					Reject(o, string.Format(Res.GetString("ErrSideNotSupportedFormat"), o.Side));
					return;
			}

			nos.set(new QuickFix.OrderQty(o.OrderQty));

			// A Limit order also carries Price, while a Market order carries none.
			switch (o.OrdType)
			{
				case DrameTix.FIX.OrdType.Market:
					nos.set(new QuickFix.OrdType(QuickFix.OrdType.MARKET));
					break;
				case DrameTix.FIX.OrdType.Limit:
					nos.set(new QuickFix.OrdType(QuickFix.OrdType.LIMIT));
					nos.set(new QuickFix.Price(o.Price));
					break;
				default:
					Reject(o, string.Format(Res.GetString("ErrOrderTypeNotSupportedFormat"), o.OrdType));
					return;
			}

			// MinQty (110)
			if (o.ContainsField(110))
			{
				// MinQty is copied only when the source order actually contains the field.
				nos.set(new QuickFix.MinQty(o.MinQty));
			}

			nos.set(new QuickFix.TransactTime(DateTime.UtcNow));

			// The order is stored before sending so that an immediate execution report can be
			// matched. A ClOrdID already open here makes Add throw.
			lock (ordersDictLocker)
			{
				ordersDict.Add(o.ClOrdID, new OrderValues(o));
			}

			QuickFix.Session.sendToTarget(nos, orderSessionID);
		}

		public override void onMessage(QuickFix44.ExecutionReport o, QuickFix.SessionID s)
		{
			string clOrdID = o.getClOrdID().getValue();
			char ordStatus = o.getOrdStatus().getValue();

			OrderValues request;
			bool requestExists;

			// Final statuses remove the entry under the same lock as the lookup, while partial
			// fills and other statuses keep it for later reports.
			lock (ordersDictLocker)
			{
				requestExists = ordersDict.TryGetValue(clOrdID, out request);
				if (requestExists)
				{
					switch (ordStatus)
					{
						case QuickFix.OrdStatus.FILLED:
						case QuickFix.OrdStatus.CANCELED:
						case QuickFix.OrdStatus.REJECTED:
							ordersDict.Remove(clOrdID);
							break;
					}
				}
			}

			// Reports for unknown ClOrdIDs, including any that arrive after a final status, are
			// raised as errors and not forwarded.
			if (!requestExists)
			{
				OnError(Res.GetString("ErrExecutionReportNotRecognized"), o);
				return;
			}

			FIXExecutionReport executionReport = new DrameTix.FIX.ExecutionReport();
			executionReport.ClOrdID = clOrdID;

			if (o.isSetExecID())
				executionReport.ExecID = o.getExecID().getValue();

			executionReport.ExecType = o.getExecType().getValue();
			executionReport.Symbol = o.getSymbol().getValue();
			executionReport.Side = o.getSide().getValue();
			executionReport.OrderQty = o.getOrderQty().getValue();
			executionReport.OrdType = o.getOrdType().getValue();
			executionReport.Currency = o.getCurrency().getValue();

			if (o.isSetPrice())
				executionReport.Price = o.getPrice().getValue();

			if (o.isSetTimeInForce())
				executionReport.TimeInForce = o.getTimeInForce().getValue();

			if (o.isSetOrderID())
				executionReport.OrderID = o.getOrderID().getValue();

			executionReport.OrdStatus = ordStatus;

			if (o.isSetLastQty())
				executionReport.LastQty = o.getLastQty().getValue();

			if (o.isSetLastPx())
				executionReport.LastPx = o.getLastPx().getValue();

			// Each of these three blocks keeps the last reported value in OrderValues, with
			// LeavesQty in Quantity, CumQty in Fee and AvgPx in Price. A report that omits one
			// reuses the stored value, so after LeavesQty 60 and CumQty 40, a report without them
			// shows 60 and 40 again.
			if (o.isSetLeavesQty())
			{
				double leavesQty = o.getLeavesQty().getValue();
				executionReport.LeavesQty = leavesQty;
				request.Quantity = leavesQty;
			}
			else executionReport.LeavesQty = request.Quantity;

			if (o.isSetCumQty())
			{
				double cumQty = o.getCumQty().getValue();
				executionReport.CumQty = cumQty;
				request.Fee = cumQty;
			}
			else executionReport.CumQty = request.Fee;

			if (o.isSetAvgPx())
			{
				double avgPx = o.getAvgPx().getValue();
				executionReport.AvgPx = avgPx;
				request.Price = avgPx;
			}
			else executionReport.AvgPx = request.Price;

			// TransactTime takes the local clock's time, not any time carried in the report.
			executionReport.TransactTime = Clock.Now;

			if (o.isSetText())
				executionReport.Text = o.getText().getValue();

			// For a canceled execution, OrigClOrdID is filled with the report's own ClOrdID.
			if (executionReport.ExecType == QuickFix.ExecType.CANCELED)
			{
				executionReport.OrigClOrdID = executionReport.ClOrdID;
			}

			OnExecutionReport((DrameTix.FIX.ExecutionReport)executionReport);
		}
	}
}
