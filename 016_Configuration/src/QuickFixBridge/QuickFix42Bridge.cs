/*
 * Translates between the DrameTix FIX object model and QuickFIX 4.2 messages for one provider. It
 * routes security-definition requests, market-data subscriptions and order traffic to the price or
 * order session. Outgoing requests resolve each instrument through Clean, which splits the
 * provider symbol into the fields QuickFIX needs; the "symbol:source:id" form it expects is the
 * one the SecurityDefinition handler builds. Market-data subscriptions are kept in two
 * dictionaries, keyed by request ID and by instrument, under one lock, so each instrument has one
 * wire subscription and snapshots are routed back by MDReqID. Rejected subscriptions are
 * rescheduled through a MarketDataScheduler that runs only between price-session logon and logout,
 * and logout clears all tracked state.
 */
using System;
using System.Collections.Generic;
using QuickFix;
using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Instruments;
using DrameTix.EVBEDEX;
using Configuration;
using MarketDataScheduling;
using MarketDataSubscriptions;
using TextLookup;

namespace QuickFixBridge
{
	class QuickFix42Bridge : QuickFIX42CommonApplication
	{
		/// <summary>
		/// Maps the MDReqID sent on the wire to its subscription. It is kept in step with
		/// dictionaryBySubject, so an instrument has either an entry in both maps or in neither.
		/// </summary>
		private Dictionary<string, MarketDataSubscription> dictionaryById;
		/// <summary>
		/// Reverse index from instrument to its MDReqID. Send checks it to find an existing wire
		/// subscription before creating a new one.
		/// </summary>
		private Dictionary<Instrument, string> dictionaryBySubject;
		/// <summary>
		/// Guards both subscription dictionaries together; every add and remove in this class
		/// touches both maps under this one lock.
		/// </summary>
		private object dictionaryLock;
		
		/// <summary>
		/// Holds the outstanding SecurityReqIDs. A SecurityDefinition reply is emitted only when
		/// its ID is present here; the Placeholder value itself is never read.
		/// </summary>
		private Dictionary<string, Placeholder> securityDefinitions;
		private object securityDefinitionsLock;

		/// <summary>
		/// Delays re-subscription after a reject. Its RequestReceived event is wired to doLogin in
		/// the constructor.
		/// </summary>
		private MarketDataScheduler loginManager;

		public QuickFix42Bridge(OSLFIX provider) : base(provider)
		{
			this.dictionaryById = new Dictionary<string, MarketDataSubscription>();
			this.dictionaryBySubject = new Dictionary<Instrument, string>();
			this.dictionaryLock = new object();
			this.securityDefinitions = new Dictionary<string, Placeholder>();
			this.securityDefinitionsLock = new object();
			this.loginManager = new MarketDataScheduler();
			// Subscribing here, before any logon, means scheduled requests reach doLogin as soon
			// as Start runs.
			this.loginManager.RequestReceived += doLogin;
		}

		#region QuickFix.Application

		public override void onLogon(SessionID sessionID)
		{
			base.onLogon(sessionID);

			// Only the price session drives the scheduler; order-session logons go only to the
			// base class.
			if (SessionEquals(sessionID, priceSessionID))
			{
				this.loginManager.Start();
			}
		}

		public override void onLogout(SessionID sessionID)
		{
			base.onLogout(sessionID);

			if (SessionEquals(sessionID, priceSessionID))
			{
				// Drops every subscription and pending security request. Because the records are
				// gone, a later subscribe for the same instrument sends a fresh request instead of
				// reusing an old MDReqID.
				lock (this.dictionaryLock)
				{
					this.dictionaryById.Clear();
					this.dictionaryBySubject.Clear();
				}

				lock (this.securityDefinitionsLock)
				{
					this.securityDefinitions.Clear();
				}

				this.loginManager.Stop();
			}
		}

		public override void Send(FIXSecurityDefinitionRequest o)
		{
			QuickFix42.SecurityDefinitionRequest request = new QuickFix42.SecurityDefinitionRequest();

			request.set(new SecurityReqID(o.SecurityReqID));
			request.set(new SecurityRequestType(o.SecurityRequestType));

			lock (this.securityDefinitionsLock)
			{
				// Registers the ID before sending, so an early reply still finds it.
				// Dictionary.Add throws on a repeated SecurityReqID, so each request needs a new
				// ID. Entries are removed only by price-session logout.
				this.securityDefinitions.Add(o.SecurityReqID, new Placeholder());
			}

			SessionID sessionId = null;

			// The provider's InstrumentServer picks the session. Any other value leaves sessionId
			// null, so nothing is sent, but the ID stays registered.
			switch (((OSLFIX)this.provider).InstrumentServer)
			{
				case InstrumentServer.Price:
					sessionId = this.priceSessionID;
					break;
				case InstrumentServer.Order:
					sessionId = this.orderSessionID;
					break;
			}

			if (sessionId != null)
				Session.sendToTarget(request, sessionId);
		}

		public override void onMessage(QuickFix42.SecurityDefinition request, SessionID sessionID)
		{
			string securityReqID;
			// Replies without a SecurityReqID, or with one that Send did not register, are
			// ignored.
			if (request.isSetSecurityReqID())
				securityReqID = request.getSecurityReqID().getValue();
			else
				return;

			Placeholder routine;

			lock (this.securityDefinitionsLock)
			{
				if (!this.securityDefinitions.TryGetValue(securityReqID, out routine))
					return;
			}

			FIXSecurityDefinition response = new FIXSecurityDefinition();
			
			response.SecurityReqID = securityReqID;
			if (request.isSetSecurityResponseID())
				response.SecurityResponseID = request.getSecurityResponseID().getValue();
			if (request.isSetTotalNumSecurities())
				response.TotNoRelatedSym = request.getTotalNumSecurities().getValue();
			if (request.isSetSecurityType())
				response.SecurityType = TextLookup2.Translate(request.getSecurityType().getValue());
			if (request.isSetCurrency())
				response.Currency = request.getCurrency().getValue();

			string symbol;
			if (request.isSetSymbol())
				symbol = request.getSymbol().getValue();
			else
				symbol = string.Empty;
			
			string securityExchange;
			if (request.isSetSecurityExchange())
				securityExchange = request.getSecurityExchange().getValue();
			else
				securityExchange = string.Empty;

			// A blank or whitespace exchange keeps the bare symbol and leaves SecurityExchange
			// unset. Otherwise "ABC" on exchange "EX" gives Symbol "ABC:EX".
			if (string.IsNullOrWhiteSpace(securityExchange))
				response.Symbol = symbol;
			else
			{
				response.Symbol = string.Format("{0}:{1}", symbol, securityExchange);
				response.SecurityExchange = securityExchange;
			}

			string idSource;
			string securityID;
			// Both IDSource and SecurityID must be set. If either is missing, the fallback uses
			// EVBEDEX as the source and the bare symbol as the ID.
			if (request.isSetIDSource() && request.isSetSecurityID())
			{
				idSource = request.getIDSource().getValue();
				securityID = request.getSecurityID().getValue();
			}
			else
			{
				idSource = "EVBEDEX";
				securityID = symbol;
			}
			// Gives the "symbol:source:id" form that Clean splits into exactly three parts.
			// Example: symbol "ABC" without IDSource or SecurityID gives "ABC:EVBEDEX:ABC". A
			// symbol that itself contains ':' would not split into three.
			response.SecurityID = string.Format("{0}:{1}:{2}", symbol, idSource, securityID);

			// Records the combined SecurityID as an alternate ID, with the provider name as its
			// source.
			FIXSecurityAltIDGroup group = new FIXSecurityAltIDGroup();
			group.SecurityAltID = response.SecurityID;
			group.SecurityAltIDSource = this.provider.Name;
			response.AddGroup(group);

			base.EmitSecurityDefinition(response);
		}

		public override void Send(FIXMarketDataRequest o)
		{
			// Only the first related-symbol group and the first entry-type group are read from the
			// request.
			Instrument instrument = InstrumentManager.Instruments[o.GetRelatedSymGroup(0).Symbol];
			TextSettings security = Clean(instrument);
			if (security == null)
			{
				this.provider.EmitError("EVBEDEX: failed to clean instrument name for subscribe.");
				return;
			}

			bool wantTrades = false;
			bool wantQuotes = false;
			bool wantMarketDepth = false;

			// Bid or offer ('0' or '1') with MarketDepth 1 means top-of-book quotes, and any other
			// depth means full depth; '2' means trades. Any other entry type sets no flag.
			switch (o.GetMDEntryTypesGroup(0).MDEntryType)
			{
				case '0':
				case '1':
					if (o.MarketDepth == 1)
						wantQuotes = true;
					else
						wantMarketDepth = true;
					break;
				case '2':
					wantTrades = true;
					break;
			}

			OSLFIX fixProvider = (OSLFIX)this.provider;

			// '1' subscribes and '2' unsubscribes. Any other request type does nothing after Clean
			// has run.
			switch (o.SubscriptionRequestType)
			{
				case '1':

					// update record
					string requestID;
					MarketDataSubscription routine;
					bool isNew = false;
					// Lookup and insert share one lock, so two concurrent subscribes for the same
					// instrument cannot both create a record and a wire request.
					lock (this.dictionaryLock)
					{
						if (this.dictionaryBySubject.TryGetValue(instrument, out requestID))
							routine = this.dictionaryById[requestID];
						else
						{
							requestID = o.MDReqID;
							routine = new MarketDataSubscription(o, instrument, wantTrades, wantQuotes, wantMarketDepth);
							this.dictionaryById.Add(requestID, routine);
							this.dictionaryBySubject.Add(instrument, requestID);
							isNew = true;
						}
					}

					// Only the first subscribe for an instrument goes on the wire, and it always
					// asks for all three entry types. Later subscribers only switch on their flag.
					if (isNew)
					{
						QuickFix42.MarketDataRequest request = new QuickFix42.MarketDataRequest();

						request.set(new MDReqID(requestID));
						request.set(new QuickFix.SubscriptionRequestType('1')); // type
						// Depth comes from the provider settings, not from o.MarketDepth.
						request.set(new QuickFix.MarketDepth(fixProvider.MarketDepth));
						request.set(new MDUpdateType(0));

						// all
						foreach (char c in new char[] { '0', '1', '2' })
						{
							QuickFix42.MarketDataRequest.NoMDEntryTypes group = new QuickFix42.MarketDataRequest.NoMDEntryTypes();
							group.set(new QuickFix.MDEntryType(c));
							request.addGroup(group);
							group.Dispose();
						}

						// just one symbol right now
						for (int i = 0; i < 1; i++)
						{
							QuickFix42.MarketDataRequest.NoRelatedSym group = new QuickFix42.MarketDataRequest.NoRelatedSym();
							// Fields come from Clean: symbol, ID source and security ID from the
							// split, and the instrument's exchange as the fourth value.
							group.set(new Symbol(security.GetFirstText()));
							group.set(new IDSource(security.GetSecondText()));
							group.set(new SecurityID(security.GetThirdText()));
							group.set(new SecurityExchange(security.GetFourthText()));
							request.addGroup(group);
							group.Dispose();
						}

						Session.sendToTarget(request, priceSessionID);

						return;
					}
					else
					{
						// For an existing record, a quotes request switches on the depth flag and
						// a depth request switches on the quotes flag. The snapshot handler reads
						// the flags with the same crossing, so a quotes subscriber receives Quote
						// objects.
						if (wantTrades)
							routine.SetTradesEnabled(true);
						if (wantQuotes)
							routine.SetDepthEnabled(true);
						if (wantMarketDepth)
							routine.SetQuotesEnabled(true);
						return;
					}
				case '2':
					bool isEmpty;
					lock (this.dictionaryLock)
					{
						// An unsubscribe for an instrument with no record is ignored.
						if (!this.dictionaryBySubject.TryGetValue(instrument, out requestID))
							return;

						routine = this.dictionaryById[requestID];

						// update record
						if (wantTrades)
							routine.SetTradesEnabled(false);
						if (wantQuotes)
							routine.SetDepthEnabled(false);
						if (wantMarketDepth)
							routine.SetQuotesEnabled(false);

						// check
						isEmpty = !routine.GetTradesEnabled() && !routine.GetDepthEnabled() && !routine.GetQuotesEnabled();
						if (isEmpty)
						{
							this.dictionaryById.Remove(requestID);
							this.dictionaryBySubject.Remove(instrument);
						}
					}

					if (isEmpty)
					{
						QuickFix42.MarketDataRequest request = new QuickFix42.MarketDataRequest();

						request.set(new MDReqID(requestID));
						// Reuses the stored MDReqID, so the disable refers to the same
						// subscription that was opened.
						request.set(new QuickFix.SubscriptionRequestType('2'));
						request.set(new QuickFix.MarketDepth(fixProvider.MarketDepth));
						request.set(new MDUpdateType(0));

						foreach (char c in new char[] { '0', '1', '2' })
						{
							QuickFix42.MarketDataRequest.NoMDEntryTypes group = new QuickFix42.MarketDataRequest.NoMDEntryTypes();
							group.set(new QuickFix.MDEntryType(c));
							request.addGroup(group);
							group.Dispose();
						}

						for (int i = 0; i < 1; i++)
						{
							QuickFix42.MarketDataRequest.NoRelatedSym group = new QuickFix42.MarketDataRequest.NoRelatedSym();
							group.set(new Symbol(security.GetFirstText()));
							group.set(new IDSource(security.GetSecondText()));
							group.set(new SecurityID(security.GetThirdText()));
							group.set(new SecurityExchange(security.GetFourthText()));
							request.addGroup(group);
							group.Dispose();
						}

						Session.sendToTarget(request, priceSessionID);

						return;
					}
					
					break;
			}
		}
		
		public override void onMessage(QuickFix42.MarketDataRequestReject request, SessionID sessionID)
		{
			if (request.isSetMDReqID())
			{
				var requestID = request.getMDReqID().getValue();

				MarketDataSubscription routine;
				bool found;

				lock (this.dictionaryLock)
				{
					// A reject removes the record from both maps, so a later subscribe for that
					// instrument sends a new request.
					found = this.dictionaryById.TryGetValue(requestID, out routine);
					if (found)
					{
						this.dictionaryById.Remove(requestID);
						this.dictionaryBySubject.Remove(routine.GetInstrument());
					}
				}

				if (found)
				{
					// re-subscribe
					var utcNow = DateTime.UtcNow;
					var requestMDInterval = ((OSLFIX)this.provider).RequestMDInterval;
					// Retries only if the rejected subscription is at least RequestMDInterval
					// seconds old, and schedules the retry that far ahead. With an interval of 30,
					// one created 10 s ago is not retried, and one created 45 s ago is retried 30
					// s from now. The error is emitted either way.
					if ((utcNow - routine.GetCreatedTime()).TotalSeconds >= requestMDInterval)
						this.loginManager.Schedule(utcNow.AddSeconds(requestMDInterval), routine.GetRequest());
				}

				this.provider.EmitError(string.Format("EVBEDEX (MarketDataRequestReject): {0}", request.ToString()));
			}
		}

		public override void onMessage(QuickFix42.MarketDataSnapshotFullRefresh o, SessionID sessionID)
		{
			// MDReqID is read without an isSet check. Snapshots for IDs that have no record are
			// dropped.
			string mDReqID = o.getMDReqID().getValue();
			bool flag;
			MarketDataSubscription newSubscriptionRoutine;
			lock (this.dictionaryLock)
			{
				// Only the lookup is locked; the book update below runs outside the lock.
				flag = this.dictionaryById.TryGetValue(mDReqID, out newSubscriptionRoutine);
			}
			if (flag)
			{
				try
				{
					// Each snapshot replaces the whole book. Levels are cleared, then rebuilt from
					// groups 1 to NoMDEntries, because QuickFIX group indexes start at 1.
					newSubscriptionRoutine.GetBook().ClearLevels();
					int value = o.getNoMDEntries().getValue();
					for (int i = 1; i <= value; i++)
					{
						var fullRefreshNoMDEntriesGroup = new QuickFix42.MarketDataSnapshotFullRefresh.NoMDEntries();
						o.getGroup((uint)i, fullRefreshNoMDEntriesGroup);
						// Tag 270 is read as text and parsed with invariant culture, so the result
						// does not depend on the machine locale. An entry that fails to parse is
						// skipped without an error, and its size is truncated to int.
						var @string = fullRefreshNoMDEntriesGroup.getString(270);
						double value2;
						if (double.TryParse(@string, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value2))
							newSubscriptionRoutine.GetBook().AddLevel(fullRefreshNoMDEntriesGroup.getMDEntryType().getValue(), value2, (int)fullRefreshNoMDEntriesGroup.getMDEntrySize().getValue());
						
						fullRefreshNoMDEntriesGroup.Dispose();
					}
					var dataObjects = newSubscriptionRoutine.GetBook().BuildDataObjects();
					foreach (IDataObject current in dataObjects)
					{
						// Each built object is stamped with the local clock, not with a time taken
						// from the message.
						current.DateTime = DrameTix.Clock.Now;
						// Each object type is emitted only if its flag is on. MarketDepth follows
						// the quotes flag and Quote follows the depth flag, matching the crossing
						// in Send.
						if (current is DrameTix.Data.MarketDepth && newSubscriptionRoutine.GetQuotesEnabled())
							this.provider.EmitMarketDepth((DrameTix.Data.MarketDepth)current, newSubscriptionRoutine.GetInstrument());
						if (current is Trade && newSubscriptionRoutine.GetTradesEnabled())
							this.provider.EmitTrade((Trade)current, newSubscriptionRoutine.GetInstrument());
						if (current is Quote && newSubscriptionRoutine.GetDepthEnabled())
							this.provider.EmitQuote((Quote)current, newSubscriptionRoutine.GetInstrument());
					}
				}
				catch (Exception ex)
				{
					// Any failure while reading groups or emitting is reported as a provider error
					// instead of propagating into QuickFIX.
					this.provider.EmitError(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Scheduler callback: passes the stored FIXMarketDataRequest back to the provider when its
		/// scheduled time arrives.
		/// </summary>
		private void doLogin(object obj, FIXMarketDataRequestEventArgs args)
		{
			((OSLFIX)this.provider).SendMarketDataRequest(args.Request);
		}

		/// <summary>
		/// Orders go to the order session. Clean supplies Symbol, IDSource, SecurityID and
		/// ExDestination in place of the order's own symbol text.
		/// </summary>
		public override void Send(FIXNewOrderSingle o)
		{
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];
			TextSettings security = Clean(instrument);
			if (security == null)
			{
				this.provider.EmitError("EVBEDEX: failed to clean instrument name for order entry.");
				return;
			}

			QuickFix42.NewOrderSingle newOrder = new QuickFix42.NewOrderSingle();

			newOrder.set(new ClOrdID(o.ClOrdID));
			newOrder.set(new HandlInst(o.HandlInst));
			newOrder.set(new Symbol(security.GetFirstText()));
			newOrder.set(new QuickFix.Side(o.Side));
			newOrder.set(new TransactTime(o.TransactTime));
			newOrder.set(new QuickFix.OrdType(o.OrdType));
			newOrder.set(new Account(o.Account));
			// Price is set only for OrdType '2' (limit in FIX 4.2); other order types carry no
			// price.
			if (o.OrdType == '2')
				newOrder.set(new Price(o.Price));
			newOrder.set(new IDSource(security.GetSecondText()));
			newOrder.set(new SecurityID(security.GetThirdText()));
			newOrder.set(new OrderQty(o.OrderQty));
			newOrder.set(new QuickFix.TimeInForce(o.TimeInForce));
			newOrder.set(new ExDestination(security.GetFourthText()));
			// ClientID is copied from raw tag 109 of the incoming order.
			newOrder.set(new ClientID(o.GetStringValue(109)));

			Session.sendToTarget(newOrder, this.orderSessionID);
		}

		public override void Send(FIXOrderCancelRequest o)
		{
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];
			TextSettings security = Clean(instrument);
			if (security == null)
			{
				this.provider.EmitError("EVBEDEX: failed to clean instrument name for order cancel.");
				return;
			}

			QuickFix42.OrderCancelRequest request = new QuickFix42.OrderCancelRequest();

			request.set(new OrigClOrdID(o.OrigClOrdID));
			request.set(new ClOrdID(o.ClOrdID));
			request.set(new SecurityID(security.GetThirdText()));
			request.set(new Symbol(security.GetFirstText()));
			request.set(new IDSource(security.GetSecondText()));
			request.set(new QuickFix.Side(o.Side));
			// The exchange is written through raw tag 100, with the same value the other order
			// messages set as ExDestination.
			request.setString(100, security.GetFourthText());
			request.set(new OrderQty(o.OrderQty));
			request.set(new TransactTime(o.TransactTime));

			Session.sendToTarget(request, this.orderSessionID);
		}

		public override void Send(FIXOrderCancelReplaceRequest o)
		{
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];
			TextSettings security = Clean(instrument);
			if (security == null)
			{
				this.provider.EmitError("EVBEDEX: failed to clean instrument name for order cancel-replace.");
				return;
			}

			QuickFix42.OrderCancelReplaceRequest request = new QuickFix42.OrderCancelReplaceRequest();

			request.set(new ClOrdID(o.ClOrdID));
			request.set(new OrigClOrdID(o.OrigClOrdID));
			request.set(new HandlInst(o.HandlInst));
			request.set(new Symbol(security.GetFirstText()));
			request.set(new QuickFix.Side(o.Side));
			request.set(new TransactTime(o.TransactTime));
			request.set(new QuickFix.OrdType(o.OrdType));
			request.set(new Account(o.Account));
			// Follows the same limit-only price rule as new orders.
			if (o.OrdType == '2')
				request.set(new Price(o.Price));
			request.set(new IDSource(security.GetSecondText()));
			request.set(new SecurityID(security.GetThirdText()));
			request.set(new OrderQty(o.OrderQty));
			request.set(new QuickFix.TimeInForce(o.TimeInForce));
			request.set(new ExDestination(security.GetFourthText()));
			request.set(new ClientID(o.GetStringValue(109)));

			Session.sendToTarget(request, this.orderSessionID);
		}

		public override void onMessage(QuickFix42.ExecutionReport o, SessionID sessionID)
		{
			// Created as ExecutionReport, so the cast before emitting succeeds.
			FIXExecutionReport response = new ExecutionReport();

			if (o.isSetOrdStatus())
				response.OrdStatus = o.getOrdStatus().getValue();
			if (o.isSetExecType())
				response.ExecType = o.getExecType().getValue();
			if (o.isSetOrderQty())
				response.OrderQty = o.getOrderQty().getValue();
			if (o.isSetCumQty())
				response.CumQty = o.getCumQty().getValue();
			if (o.isSetLastShares())
				response.LastQty = o.getLastShares().getValue();
			if (o.isSetLeavesQty())
				response.LeavesQty = o.getLeavesQty().getValue();
			if (o.isSetClOrdID())
				response.ClOrdID = o.getClOrdID().getValue();
			if (o.isSetOrigClOrdID())
				response.OrigClOrdID = o.getOrigClOrdID().getValue();
			if (o.isSetSymbol())
				response.Symbol = o.getSymbol().getValue();
			if (o.isSetSide())
				response.Side = o.getSide().getValue();
			if (o.isSetAvgPx())
				response.AvgPx = o.getAvgPx().getValue();
			if (o.isSetExecTransType())
				response.ExecTransType = o.getExecTransType().getValue();
			if (o.isSetOrderID())
				response.OrderID = o.getOrderID().getValue();
			if (o.isSetExecID())
				response.ExecID = o.getExecID().getValue();
			if (o.isSetPrice())
				response.Price = o.getPrice().getValue();
			if (o.isSetLastPx())
				response.LastPx = o.getLastPx().getValue();
			if (o.isSetAccount())
				response.Account = o.getAccount().getValue();
			if (o.isSetText())
				response.Text = o.getText().getValue();
			// TransactTime is taken from the local clock, not from the report.
			response.TransactTime = Clock.Now;
			if (o.isSetCommission())
				response.Commission = o.getCommission().getValue();
			if (o.isSetCommType())
				response.CommType = o.getCommType().getValue();
			if (o.isSetOrdType())
				response.OrdType = o.getOrdType().getValue();

			// For ExecType 4, 5, 6 and E (canceled, replaced, pending cancel and pending replace
			// in FIX 4.2), a blank OrigClOrdID is filled with ClOrdID.
			switch (response.ExecType)
			{
				case '4':
				case '5':
				case '6':
				case 'E':
					if (string.IsNullOrWhiteSpace(response.OrigClOrdID))
						response.OrigClOrdID = response.ClOrdID;
					break;
			}

			try
			{
				// Exceptions thrown while emitting are reported as provider errors and do not
				// reach QuickFIX.
				EmitExecutionReport((ExecutionReport)response);
			}
			catch (Exception ex)
			{
				this.provider.EmitError(ex.ToString());
			}
		}

		public override void onMessage(QuickFix42.OrderCancelReject o, SessionID sessionID)
		{
			// Created as OrderCancelReject, so the cast before emitting succeeds.
			FIXOrderCancelReject response = new OrderCancelReject();

			if (o.isSetOrigClOrdID())
				response.OrigClOrdID = o.getOrigClOrdID().getValue();
			if (o.isSetClOrdID())
				response.ClOrdID = o.getClOrdID().getValue();
			response.TransactTime = Clock.Now;
			if (o.isSetOrderID())
				response.OrderID = o.getOrderID().getValue();
			if (o.isSetOrdStatus())
				response.OrdStatus = o.getOrdStatus().getValue();
			if (o.isSetText())
				response.Text = o.getText().getValue();
			if (o.isSetCxlRejResponseTo())
				response.CxlRejResponseTo = o.getCxlRejResponseTo().getValue();
			if (o.isSetCxlRejReason())
				response.CxlRejReason = o.getCxlRejReason().getValue();

			try
			{
				EmitOrderCancelReject((OrderCancelReject)response);
			}
			catch (Exception ex)
			{
				this.provider.EmitError(ex.ToString());
			}
		}

		/// <summary>
		/// Returns null for a null instrument or for a provider symbol that does not split into
		/// exactly three ':' parts. For example, "ABC:EVBEDEX:ABC" gives ABC, EVBEDEX and ABC plus
		/// the instrument's exchange, while "A:B:EVBEDEX:X" gives four parts and null. Every caller
		/// reports an error and sends nothing on null.
		/// </summary>
		private TextSettings Clean(Instrument instrument)
		{
			if (instrument == null)
				return null;

			string d = instrument.GetSymbol(this.provider.Name);
			string[] parts = d.Split(new char[] { ':' });
			if (parts.Length == 3)
			{
				TextSettings security = new TextSettings();
				security.SetFirstText(parts[0]);
				security.SetSecondText(parts[1]);
				security.SetThirdText(parts[2]);
				security.SetFourthText(instrument.GetSecurityExchange(this.provider.Name));
				return security;
			}

			return null;
		}

		#endregion
	}
}
