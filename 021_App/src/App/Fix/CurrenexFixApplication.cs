/*
 * Bridges the trading framework's FIX objects to a QuickFIX 4.2 price session and a QuickFIX 4.2
 * order session for one provider. Outgoing market data requests, new orders, cancels and replaces
 * are rebuilt as QuickFIX 4.2 messages. Instruments are translated to the provider's symbols, and
 * some order types are rewritten to the codes the venue uses. Incoming incremental refreshes are
 * matched to a stored request by MDReqID and fed through a converter cached per instrument in
 * books. The resulting quotes, depth updates and errors are emitted through the provider.
 * Execution reports and cancel rejects are copied back into framework objects, with the order type
 * codes mapped in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.MarketData.Snapshots;
using QuickFix;
using DrameTix;
using DrameTix.CX;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Instruments;

namespace App.Fix
{
	class CurrenexFixApplication : QuickFIX42CommonApplication
	{
		/// <summary>
		/// Holds one converter per instrument, chosen at the first refresh after a subscribe. A new
		/// subscribe removes that instrument's entry, and a price session logout clears all of
		/// them, so the next refresh builds a fresh converter.
		/// </summary>
		private Dictionary<Instrument, MarketDataBookBase> books;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CurrenexFixApplication(Currenex provider) : base(provider)
		{
			books = new Dictionary<Instrument, MarketDataBookBase>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void toAdmin(QuickFix.Message o, SessionID s)
		{
			// Only logon messages get a password, and it is chosen by which session is logging on,
			// so the price and order sessions use separate credentials. Other admin messages pass
			// through unchanged.
			if (o is QuickFix42.Logon)
			{
				var currenex = (Currenex)provider;
				if (SessionEquals(s, priceSessionID))
					o.setField(new Password(currenex.PricePassword));
				if (SessionEquals(s, orderSessionID))
					o.setField(new Password(currenex.OrderPassword));
			}
			base.toAdmin(o, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onLogout(SessionID o)
		{
			// Only the price session carries market data, so only its logout resets the books and
			// the provider's request records. An order session logout goes straight to the base
			// class.
			if (SessionEquals(o, priceSessionID))
			{
				books.Clear();
				(provider as Currenex).ClearRequests();
			}
			base.onLogout(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Send(FIXMarketDataRequest o)
		{
			// A subscribe drops the cached book for the instrument, so it builds a fresh converter
			// that matches its new depth.
			if (o.SubscriptionRequestType == '1')
			{
				// If FindRequest returns null for the MDReqID, no cached book is dropped.
				RequestRecord record = ((Currenex)provider).FindRequest(o.MDReqID);
				if (record != null)
					books.Remove(InstrumentManager.Instruments[record.Symbol]);
			}
			var marketDataRequest = new QuickFix42.MarketDataRequest();
			marketDataRequest.set(new MDReqID(o.MDReqID));
			marketDataRequest.set(new SubscriptionRequestType(o.SubscriptionRequestType));
			marketDataRequest.set(new QuickFix.MarketDepth(o.MarketDepth));
			marketDataRequest.set(new MDUpdateType(o.MDUpdateType));
			marketDataRequest.set(new AggregatedBook(o.AggregatedBook));
			// Each request asks for both sides of the book: in FIX 4.2, MDEntryType '1' is offer
			// and '0' is bid.
			char[] chArray = new char[] { '1', '0' };
			foreach (char t in chArray)
			{
				using (var noMDEntryTypes = new QuickFix42.MarketDataRequest.NoMDEntryTypes())
				{
					noMDEntryTypes.set(new MDEntryType(t));
					marketDataRequest.addGroup(noMDEntryTypes);
				}
			}
			// Each related symbol is sent as the provider-specific name returned by GetSymbol for
			// the provider's Name, not as the framework symbol.
			for (int i = 0; i < o.NoRelatedSym; i++)
			{
				FIXRelatedSymGroup relatedSymGroup = o.GetRelatedSymGroup(i);
				using (var noRelatedSym = new QuickFix42.MarketDataRequest.NoRelatedSym())
				{
					noRelatedSym.set(new Symbol(InstrumentManager.Instruments[relatedSymGroup.Symbol].GetSymbol(((QuickFIX42Provider)provider).Name)));
					marketDataRequest.addGroup(noRelatedSym);
				}
			}
			Session.sendToTarget(marketDataRequest, priceSessionID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onMessage(QuickFix42.MarketDataRequestReject o, SessionID s)
		{
			base.onMessage(o, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onMessage(QuickFix42.MarketDataIncrementalRefresh o, SessionID s)
		{
			// A refresh is processed only if its MDReqID matches a request the provider still
			// holds. Otherwise it is dropped silently, for example after a logout has cleared the
			// requests.
			string mdReqIDFromSnapshot = ((StringField)o.getMDReqID()).getValue();
			RequestRecord record = ((Currenex)provider).FindRequest(mdReqIDFromSnapshot);
			if (record == null)
				return;

			Instrument instrument = InstrumentManager.Instruments[record.Symbol];

			MarketDataBookBase divideMDEntriesCompanion;
			if (!books.TryGetValue(instrument, out divideMDEntriesCompanion))
			{
				// A MarketDepth of 0 (full book in FIX) gets a depth converter, and delete records
				// for both sides are emitted first to wipe earlier depth for the instrument. Any
				// other depth gets a quote converter.
				if (record.Request.MarketDepth == 0)
				{
					divideMDEntriesCompanion = new MarketDepthConversion.MarketDepthConverter();
					ResetMarketDepth(instrument);
				}
				else
					divideMDEntriesCompanion = new QuoteConversion.QuoteConverter();
				books.Add(instrument, divideMDEntriesCompanion);
			}

			// The converter is emptied before each message, so GetDataObjects sees only the
			// entries of this refresh.
			divideMDEntriesCompanion.Clear();
			// QuickFIX repeating groups are numbered from 1, so the loop runs from 1 to
			// NoMDEntries inclusive.
			for (int i = 1; i <= ((IntField)o.getNoMDEntries()).getValue(); i++)
			{
				var noMDEntries = new QuickFix42.MarketDataIncrementalRefresh.NoMDEntries();
				o.getGroup((uint)i, noMDEntries);
				// A missing price becomes -1.0 and a missing size becomes -1. The size is
				// truncated from double to int, so 2.7 becomes 2.
				double price = noMDEntries.isSetMDEntryPx() ? ((DoubleField)noMDEntries.getMDEntryPx()).getValue() : -1.0;
				int size = noMDEntries.isSetMDEntrySize() ? ((int)((DoubleField)noMDEntries.getMDEntrySize()).getValue()) : -1;
				divideMDEntriesCompanion.AddEntry(((StringField)noMDEntries.getMDEntryID()).getValue(), ((CharField)noMDEntries.getMDUpdateAction()).getValue(), ((CharField)noMDEntries.getMDEntryType()).getValue(), price, size);
				// Each group instance is disposed once its values have been copied into the
				// converter.
				noMDEntries.Dispose();
			}
			IDataObject[] ticks = divideMDEntriesCompanion.GetDataObjects();
			EmitDataObjects(instrument, ticks);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EmitDataObjects(Instrument instrument, IDataObject[] dataObjects)
		{
			// Unless EmitAllQuotes is set, only the last Quote of the batch is kept, while every
			// non-quote object stays. Scanning from the end finds the last quote first, and the
			// list is then reversed to restore the order. For [Q1, D1, Q2, D2], the backward pass
			// collects D2, Q2, D1, and the reverse gives [D1, Q2, D2].
			if (!((Currenex)provider).EmitAllQuotes)
			{
				List<IDataObject> list = new List<IDataObject>();
				bool quoteAdded = false;
				for (int i = dataObjects.Length - 1; i >= 0; i--)
				{
					IDataObject dataObject = dataObjects[i];
					if (dataObject is Quote)
					{
						if (!quoteAdded)
						{
							list.Add(dataObject);
							quoteAdded = true;
						}
					}
					else
						list.Add(dataObject);
				}
				list.Reverse();
				dataObjects = list.ToArray();
			}
			foreach (var dataObject in dataObjects)
			{
				// Every object is stamped with the local Clock time at emission, overwriting any
				// time the converter set.
				dataObject.DateTime = Clock.Now;
				if (dataObject is Quote)
					((QuickFIX42Provider)provider).EmitQuote((Quote)dataObject, instrument);
				if (dataObject is DrameTix.Data.MarketDepth)
					((QuickFIX42Provider)provider).EmitMarketDepth((DrameTix.Data.MarketDepth)dataObject, instrument);
				if (dataObject is ErrorMessages.ErrorDataObject)
					((QuickFIX42Provider)provider).EmitError(((ErrorMessages.ErrorDataObject)dataObject).GetMessage());
			}
		}

		/// <summary>
		/// Emits one delete depth record for the ask side and one for the bid side, with -1 numeric
		/// values and an empty string. It runs before the first refresh of a full-depth book is
		/// applied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetMarketDepth(Instrument instrument)
		{
			((QuickFIX42Provider)provider).EmitMarketDepth(new DrameTix.Data.MarketDepth(Clock.Now, string.Empty, -1, MDOperation.Delete, MDSide.Ask, -1.0, -1), instrument);
			((QuickFIX42Provider)provider).EmitMarketDepth(new DrameTix.Data.MarketDepth(Clock.Now, string.Empty, -1, MDOperation.Delete, MDSide.Bid, -1.0, -1), instrument);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Send(FIXNewOrderSingle o)
		{
			Instrument instrument = InstrumentManager.Instruments[o.Symbol];
			var newOrderSingle = new QuickFix42.NewOrderSingle();
			newOrderSingle.set(new ClOrdID(o.ClOrdID));
			newOrderSingle.set(new HandlInst(o.HandlInst));
			newOrderSingle.set(new TransactTime(o.TransactTime));
			newOrderSingle.set(new Symbol(instrument.GetSymbol(((QuickFIX42Provider)provider).Name)));
			newOrderSingle.set(new QuickFix.Currency(instrument.GetCurrency(((QuickFIX42Provider)provider).Name)));
			newOrderSingle.set(new QuickFix.Side(o.Side));
			// Order types are rewritten to the venue's codes. Market '1' sends 'C', limit '2'
			// sends 'F' with Price, stop '3' and stop limit '4' keep their codes, and 'T' sends
			// 'V'. The stop kinds also repeat the side in tag 7534 and carry StopPx, and 'T' adds
			// TrailingAmt in tag 7587. Any other OrdType leaves the field unset.
			switch (o.OrdType)
			{
				case '1':
					newOrderSingle.set(new QuickFix.OrdType('C'));
					break;
				case '2':
					newOrderSingle.set(new QuickFix.OrdType('F'));
					newOrderSingle.set(new Price(o.Price));
					break;
				case '3':
					newOrderSingle.set(new QuickFix.OrdType('3'));
					newOrderSingle.setField(new CharField(7534, o.Side));
					newOrderSingle.set(new StopPx(o.StopPx));
					break;
				case '4':
					newOrderSingle.set(new QuickFix.OrdType('4'));
					newOrderSingle.setField(new CharField(7534, o.Side));
					newOrderSingle.set(new Price(o.Price));
					newOrderSingle.set(new StopPx(o.StopPx));
					break;
				case 'T':
					newOrderSingle.set(new QuickFix.OrdType('V'));
					newOrderSingle.setField(new CharField(7534, o.Side));
					newOrderSingle.set(new StopPx(o.StopPx));
					newOrderSingle.setField(new DoubleField(7587, o.TrailingAmt));
					break;
			}
			newOrderSingle.set(new OrderQty(o.OrderQty));
			// TimeInForce (tag 59) is sent only if the source set it. A value of 'X' also sends
			// ExpireSeconds in tag 7558.
			if (o.ContainsField(59))
			{
				newOrderSingle.set(new QuickFix.TimeInForce(o.TimeInForce));
				if (o.TimeInForce == 'X')
					newOrderSingle.setInt(7558, o.ExpireSeconds);
			}
			// Account and ClientID (tag 109) are sent only when they are not blank.
			if (!string.IsNullOrWhiteSpace(o.Account))
				newOrderSingle.set(new Account(o.Account));
			string stringValue = o.GetStringValue(109);
			if (!string.IsNullOrWhiteSpace(stringValue))
				newOrderSingle.set(new ClientID(stringValue));
			Session.sendToTarget(newOrderSingle, orderSessionID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Send(FIXOrderCancelRequest o)
		{
			var orderCancelRequest = new QuickFix42.OrderCancelRequest();
			orderCancelRequest.set(new ClOrdID(o.ClOrdID));
			orderCancelRequest.set(new OrigClOrdID(o.OrigClOrdID));
			// OrderID (tag 37) and OrdType (tag 40) are copied only if the source carries them.
			// Tag 40 is passed through as is, without the code mapping used for new orders.
			if (o.ContainsField(37))
				orderCancelRequest.set(new OrderID(o.OrderID));
			orderCancelRequest.set(new Symbol(InstrumentManager.Instruments[o.Symbol].GetSymbol(((QuickFIX42Provider)provider).Name)));
			orderCancelRequest.set(new QuickFix.Side(o.Side));
			orderCancelRequest.set(new TransactTime(o.TransactTime));
			if (o.ContainsField(40))
				orderCancelRequest.setField(new CharField(40, o.GetCharValue(40)));
			if (!string.IsNullOrWhiteSpace(o.Account))
				orderCancelRequest.set(new Account(o.Account));
			string stringValue = o.GetStringValue(109);
			if (!string.IsNullOrWhiteSpace(stringValue))
				orderCancelRequest.set(new ClientID(stringValue));
			Session.sendToTarget(orderCancelRequest, orderSessionID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Send(FIXOrderCancelReplaceRequest o)
		{
			var orderCancelReplaceRequest = new QuickFix42.OrderCancelReplaceRequest();
			if (o.ContainsField(37))
				orderCancelReplaceRequest.set(new OrderID(o.OrderID));
			orderCancelReplaceRequest.set(new OrigClOrdID(o.OrigClOrdID));
			orderCancelReplaceRequest.set(new ClOrdID(o.ClOrdID));
			orderCancelReplaceRequest.set(new HandlInst(o.HandlInst));
			orderCancelReplaceRequest.set(new Symbol(InstrumentManager.Instruments[o.Symbol].GetSymbol(((QuickFIX42Provider)provider).Name)));
			orderCancelReplaceRequest.set(new QuickFix.Side(o.Side));
			orderCancelReplaceRequest.set(new TransactTime(o.TransactTime));
			// OrderQty (tag 38) is optional on a replace. The OrdType mapping below matches the
			// one in the new order Send.
			if (o.ContainsField(38))
				orderCancelReplaceRequest.set(new OrderQty(o.OrderQty));
			switch (o.OrdType)
			{
				case '1':
					orderCancelReplaceRequest.set(new QuickFix.OrdType('C'));
					break;
				case '2':
					orderCancelReplaceRequest.set(new QuickFix.OrdType('F'));
					orderCancelReplaceRequest.set(new Price(o.Price));
					break;
				case '3':
					orderCancelReplaceRequest.set(new QuickFix.OrdType('3'));
					orderCancelReplaceRequest.setField(new CharField(7534, o.Side));
					orderCancelReplaceRequest.set(new StopPx(o.StopPx));
					break;
				case '4':
					orderCancelReplaceRequest.set(new QuickFix.OrdType('4'));
					orderCancelReplaceRequest.setField(new CharField(7534, o.Side));
					orderCancelReplaceRequest.set(new Price(o.Price));
					orderCancelReplaceRequest.set(new StopPx(o.StopPx));
					break;
				case 'T':
					orderCancelReplaceRequest.set(new QuickFix.OrdType('V'));
					orderCancelReplaceRequest.setField(new CharField(7534, o.Side));
					orderCancelReplaceRequest.set(new StopPx(o.StopPx));
					orderCancelReplaceRequest.setDouble(7587, o.TrailingAmt);
					break;
			}
			if (!string.IsNullOrWhiteSpace(o.Account))
				orderCancelReplaceRequest.set(new Account(o.Account));
			string stringValue = o.GetStringValue(109);
			if (!string.IsNullOrWhiteSpace(stringValue))
				orderCancelReplaceRequest.set(new ClientID(stringValue));
			Session.sendToTarget(orderCancelReplaceRequest, orderSessionID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onMessage(QuickFix42.ExecutionReport o, SessionID s)
		{
			// OrderID, ClOrdID, ExecID, ExecTransType, ExecType, OrdStatus, Symbol, Side,
			// LeavesQty and CumQty are read without an isSet check, so every report is expected to
			// carry them. The other fields are copied only when set.
			FIXExecutionReport executionReport = new DrameTix.FIX.ExecutionReport();
			executionReport.OrderID = ((StringField)o.getOrderID()).getValue();
			executionReport.ClOrdID = ((StringField)o.getClOrdID()).getValue();
			if (o.isSetOrigClOrdID())
				executionReport.OrigClOrdID = ((StringField)o.getOrigClOrdID()).getValue();
			executionReport.ExecID = ((StringField)o.getExecID()).getValue();
			executionReport.ExecTransType = ((CharField)o.getExecTransType()).getValue();
			executionReport.ExecType = ((CharField)o.getExecType()).getValue();
			executionReport.OrdStatus = ((CharField)o.getOrdStatus()).getValue();
			if (o.isSetOrdRejReason())
				executionReport.OrdRejReason = ((IntField)o.getOrdRejReason()).getValue();
			if (o.isSetAccount())
				executionReport.Account = ((StringField)o.getAccount()).getValue();
			executionReport.Symbol = ((StringField)o.getSymbol()).getValue();
			executionReport.Side = ((CharField)o.getSide()).getValue();
			if (o.isSetOrderQty())
				executionReport.OrderQty = ((DoubleField)o.getOrderQty()).getValue();
			if (o.isSetOrdType())
				executionReport.OrdType = ((CharField)o.getOrdType()).getValue();
			if (o.isSetPrice())
				executionReport.Price = ((DoubleField)o.getPrice()).getValue();
			if (o.isSetStopPx())
				executionReport.StopPx = ((DoubleField)o.getStopPx()).getValue();
			if (o.isSetCurrency())
				executionReport.Currency = ((StringField)o.getCurrency()).getValue();
			if (o.isSetTimeInForce())
				executionReport.TimeInForce = ((CharField)o.getTimeInForce()).getValue();
			if (o.isSetLastShares())
				executionReport.LastQty = ((DoubleField)o.getLastShares()).getValue();
			if (o.isSetLastPx())
				executionReport.LastPx = ((DoubleField)o.getLastPx()).getValue();
			executionReport.LeavesQty = ((DoubleField)o.getLeavesQty()).getValue();
			executionReport.CumQty = ((DoubleField)o.getCumQty()).getValue();
			if (o.isSetAvgPx())
				executionReport.AvgPx = ((DoubleField)o.getAvgPx()).getValue();
			// TransactTime is the local Clock time on receipt, not the time carried in the report.
			executionReport.TransactTime = Clock.Now;
			if (o.isSetText())
				executionReport.Text = ((StringField)o.getText()).getValue();
			// Reverses the venue codes used when sending: 'C' goes back to '1', 'F' to '2' and 'V'
			// to 'T'. Other codes, such as '3' and '4', pass through unchanged.
			switch (executionReport.OrdType)
			{
				case 'C':
					executionReport.OrdType = '1';
					break;
				case 'F':
					executionReport.OrdType = '2';
					break;
				case 'V':
					executionReport.OrdType = 'T';
					break;
			}
			// A failure while emitting is reported through EmitError instead of propagating back
			// into the QuickFIX callback.
			try
			{
				base.EmitExecutionReport((DrameTix.FIX.ExecutionReport)executionReport);
			}
			catch (Exception ex)
			{
				((QuickFIX42Provider)provider).EmitError(ex.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onMessage(QuickFix42.OrderCancelReject o, SessionID s)
		{
			FIXOrderCancelReject fromCancelReject = new DrameTix.FIX.OrderCancelReject();
			fromCancelReject.ClOrdID = ((StringField)o.getClOrdID()).getValue();
			fromCancelReject.OrigClOrdID = ((StringField)o.getOrigClOrdID()).getValue();
			fromCancelReject.OrderID = ((StringField)o.getOrderID()).getValue();
			fromCancelReject.TransactTime = Clock.Now;
			fromCancelReject.CxlRejResponseTo = ((CharField)o.getCxlRejResponseTo()).getValue();
			if (o.isSetCxlRejReason())
				fromCancelReject.CxlRejReason = ((IntField)o.getCxlRejReason()).getValue();
			if (o.isSetText())
				fromCancelReject.Text = ((StringField)o.getText()).getValue();
			// OrdStatus is not read from the reject; it is always set to the null character.
			fromCancelReject.OrdStatus = '\0';
			try
			{
				base.EmitOrderCancelReject((DrameTix.FIX.OrderCancelReject)fromCancelReject);
			}
			catch (Exception ex)
			{
				((QuickFIX42Provider)provider).EmitError(ex.ToString());
			}
		}
	}
}
