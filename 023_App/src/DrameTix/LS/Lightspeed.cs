/*
 * Translates the platform's order requests into records for a line-based TCP execution service,
 * and turns that service's replies into execution reports, cancel rejects and cached account data.
 * OnSend builds a new, cancel or cancel/replace record and registers an OrderTracker. Trackers are
 * keyed both by the client's ClOrdID and by an id generated by GetClOrdID, which the service
 * echoes back as Name. The socket event only queues each incoming packet, and one background
 * thread then dispatches it by tag and record type. The three order maps share the locker object,
 * while the account cache locks on itself. OnInitExecutionProvider must run before any OnSend, and
 * OnConnect before any reply can arrive.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using DrameTix.FIX;
using DrameTix.Providers;
using DrameTix.Instruments;
using App.Aliases;
using App.Captions;
using App.Factories;
using App.Mapping;
using App.Names;
using App.Quotes;
using App.Rates;
using App.Securities;
using App.Settings.Compact;
using App.Settings.Extended;
using App.Settings.Primary;
using App.Subtitles;
using Clients;
using ClusterProfiles;
using CodeLookup;
using CodeMappings;
using CodeRecords;
using BlockingQueues;
using ConfigurationProfiles;
using Counters;
using Diagnostics;
using EmptyPackets;
using ErrorPackets;
using Events;
using ExtendedPackets;
using FooterPackets;
using HeaderPackets;
using KeywordMapping;
using LabelMapping;
using Metrics;
using ModeMappings;
using Monitoring;
using NamePackets;
using Networking;
using Orders;
using PacketEvents;
using Packets;
using PayloadPackets;
using Queues;
using RangePackets;
using ReadingRecords;
using Readings;
using RecordPackets;
using Reports;
using RouteProfiles;
using Sampling;
using SensorProfiles;
using Sessions;
using StandardPackets;
using Status;
using StatusMappings;
using StreamProfiles;
using Summaries;
using Telemetry;
using TextPackets;
using Portfolio = Market.Portfolio;
using Quote = Market.Quotes.Quote;


namespace DrameTix.LS
{
	public class Lightspeed : Provider, IExecutionProvider
	{
		/// <summary>
		/// Cached accounts keyed by the account number carried in position and account-information
		/// records. Each Portfolio is created lazily by whichever record arrives first and is read
		/// back by OnGetBrokerInfo.
		/// </summary>
		private Dictionary<int, Portfolio> accounts;
		/// <summary>
		/// Keyed by each tracker's GetOrigClOrdId value, the generated id sent to the service.
		/// Incoming records look orders up here by their Name field.
		/// </summary>
		private Dictionary<string, OrderTracker> clordidLsOrders;
		/// <summary>
		/// Keyed by each tracker's GetClOrdId value. Cancel and cancel/replace requests look up
		/// their OrigClOrdID here, so an order is cancellable only while it has an entry in this
		/// map.
		/// </summary>
		private Dictionary<string, OrderTracker> origClordidLsOrders;
		/// <summary>
		/// Cancel/replace requests waiting for an acceptance or rejection, keyed by the new
		/// generated id sent with the replace record.
		/// </summary>
		private Dictionary<string, OrderTracker> lsOrdersPendingCancelReplace;

		/// <summary>
		/// Guards only the three order maps. Each map access takes this lock on its own, so a
		/// lookup and the removal that follows it are separate locked steps.
		/// </summary>
		private object locker;
		/// <summary>
		/// Changed only through Interlocked.Increment in GetClOrdID. It is reset to 0 by
		/// OnInitExecutionProvider.
		/// </summary>
		private int counter = 0;

		private TcpLineClient socket;
		private BlockingQueue<Packet> queue;

		private LogFile logFile;

		private int account;

		private string host;
		private int port;
		private string username;
		private string password;

		private bool logheartbeats = false;

		public Lightspeed()
		{
			ProviderManager.Add(this);
		}

		/// <summary>
		/// Default account number used when a new order has a blank Account; 0 means no default,
		/// and the record is then put in short format.
		/// </summary>
		[DefaultValue(0)]
		[Category("Execution (Defaults)")]
		public int Account
		{
			get { return account; }
			set { account = value; }
		}

		/// <summary>
		/// Recreates every map and the lock, which discards all tracked orders. Any OnSend or
		/// incoming record before this call would hit null fields.
		/// </summary>
		protected override void OnInitExecutionProvider()
		{
			Account = 0;
			accounts = new Dictionary<int, Portfolio>();
			clordidLsOrders = new Dictionary<string, OrderTracker>();
			origClordidLsOrders = new Dictionary<string, OrderTracker>();
			lsOrdersPendingCancelReplace = new Dictionary<string, OrderTracker>();
			locker = new object();
			counter = 0;
		}

		private void ClearAccounts()
		{
			lock (accounts)
			{
				accounts.Clear();
			}
		}

		private void ResetSequenceNumber()
		{
		}

		/// <summary>
		/// Builds the record type chosen by the instrument's exchange for this provider, then sets
		/// side, rank, weight and account, in that order. The first unsupported value rejects the
		/// order and returns before anything is registered or sent. Example: a Sell with Text
		/// "claf" becomes "CLAF", which contains the marker and so is labelled "T" like a short
		/// sale; a null Text becomes "" and gets "S".
		/// </summary>
		protected override void OnSend(NewOrderSingle order)
		{
			Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle)order).Symbol];
			CodeRecord lsOrder;

			string exchange = instrument.GetSecurityExchange(Name);
			// Each recognised exchange string has its own record class; an unrecognised one,
			// including null, is rejected.
			switch (exchange)
			{
			case "AMEX":
				lsOrder = new ExtendedSettings();
				break;
			case "AQUAFIN":
				lsOrder = new ProcessingSettings();
				break;
			case "ARCA":
				lsOrder = new QuinaryChannel();
				break;
			case "BATSX":
				lsOrder = new RouteProfileSettings();
				break;
			case "BEX":
				lsOrder = new CompactSettings();
				break;
			case "BOSX":
				lsOrder = new StreamProfileSettings();
				break;
			case "BYX":
				lsOrder = new SessionSettings();
				break;
			case "CHX":
				lsOrder = new ClusterProfileSettings();
				break;
			case "CIN":
				lsOrder = new DeviceProfileSettings();
				break;
			case "CSE":
				lsOrder = new PrimaryChannel();
				break;
			case "EDGEA":
				lsOrder = new QuaternaryChannel();
				break;
			case "EDGX":
				lsOrder = new TertiaryChannel();
				break;
			case "EGFIN":
				lsOrder = new ProfileSettings();
				break;
			case "NSDQ":
				lsOrder = new SecondaryChannel();
				break;
			case "NYSE":
				lsOrder = new ClientOptions();
				break;
			default:
				Reject(order, "exchange is not recognized ({0})", exchange);
				return;
			}

			switch (order.Side)
			{
			case Side.Buy:
				lsOrder.SetLabel("B");
				break;

			case Side.Sell:
				lsOrder.SetLabel(((((FIXNewOrderSingle)order).Text ?? "").ToUpper().Contains("CLAF")) ? "T" : "S");
				break;

			case Side.SellShort:
				lsOrder.SetLabel("T");
				break;

			default:
				Reject(order, "order side ({0}) is not supported", order.Side);
				return;
			}

			// Only Day and IOC are accepted; they set rank 99999 and 0 respectively.
			switch (order.TimeInForce)
			{
			case TimeInForce.Day:
				lsOrder.SetRank(99999);
				break;

			case TimeInForce.IOC:
				lsOrder.SetRank(0);
				break;

			default:
				Reject(order, "time-in-force ({0}) is not supported", order.TimeInForce);
				return;
			}

			// Market orders carry weight 0, and limit orders carry the order's Price.
			switch (order.OrdType)
			{
			case OrdType.Market:
				lsOrder.SetWeight(0);
				break;

			case OrdType.Limit:
				lsOrder.SetWeight(((FIXNewOrderSingle)order).Price);
				break;

			default:
				Reject(order, "order type ({0}) is not supported", order.OrdType);
				return;
			}

			// An explicit order Account must parse as an int or the order is rejected. A blank
			// Account falls back to the Account property.
			if (String.IsNullOrWhiteSpace(((FIXNewOrderSingle)order).Account))
			{
				if (Account == 0)
					lsOrder.ShortFormat();
				else
					lsOrder.SetTotal(Account);
			}
			else
			{
				int account;
				if (Int32.TryParse(((FIXNewOrderSingle)order).Account, out account))
					lsOrder.SetTotal(account);
				else
				{
					Reject(order, "account not valid ({0})", ((FIXNewOrderSingle)order).Account);
					return;
				}
			}

			lsOrder.SetName(GetClOrdID());
			// The cast truncates a fractional quantity, so 100.7 shares are sent as 100.
			lsOrder.SetQuantity((int)((FIXNewOrderSingle)order).OrderQty);
			lsOrder.SetNote(instrument.GetSymbol(Name));

			// The tracker is registered before the record is sent so that a fast acceptance or
			// fill, handled on the queue thread, can find it. Dictionary.Add throws on a key that
			// is already present, so a reused client ClOrdID throws here and the record is never
			// sent.
			OrderTracker orderTracker;
			lock (locker)
			{
				orderTracker = new OrderTracker(order, lsOrder.GetName());
				clordidLsOrders.Add(orderTracker.GetOrigClOrdId(), orderTracker);
				origClordidLsOrders.Add(orderTracker.GetClOrdId(), orderTracker);
			}

			socket.Send(new RecordPacket(lsOrder));
		}

		/// <summary>
		/// Sends a cancel record named with the tracker's GetOrigClOrdId value, the same key
		/// OnCancelMessage and OnCancelRejectedMessage use to find it. Unlike a new order, an
		/// unparsable Account does not reject here; the record is just put in short format. The
		/// request is stored on the tracker before sending so that the cancel reply can report the
		/// client's own ids.
		/// </summary>
		protected override void OnSend(OrderCancelRequest request)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = origClordidLsOrders.TryGetValue(((FIXOrderCancelRequest)request).OrigClOrdID, out lsOrder);
			}
			if (found)
			{
				lsOrder.SetCancelRequest(request);
				QueueWorker lsOrderCancelRequest = new QueueWorker();
				lsOrderCancelRequest.SetName(lsOrder.GetOrigClOrdId());
				if (String.IsNullOrWhiteSpace(((FIXOrderCancelRequest)request).Account))
				{
					lsOrderCancelRequest.ShortFormat();
				}
				else
				{
					int account;
					if (Int32.TryParse(((FIXOrderCancelRequest)request).Account, out account))
						lsOrderCancelRequest.Capacity = account;
					else
						lsOrderCancelRequest.ShortFormat();
				}
				socket.Send(new RecordPacket(lsOrderCancelRequest));
			}
			else
			{
				Reject(request, CxlRejReason.UnknownOrder, "cannot find order to be cancelled ({0})", ((FIXOrderCancelRequest)request).OrigClOrdID);
			}
		}

		/// <summary>
		/// Only one cancel/replace may be pending per order; a second is rejected with
		/// OrderAlreadyInPendingStatus until the first is accepted or rejected. The replace record
		/// gets a fresh generated id as its Name and the order's current generated id as its Title.
		/// </summary>
		protected override void OnSend(OrderCancelReplaceRequest request)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = origClordidLsOrders.TryGetValue(((FIXOrderCancelReplaceRequest)request).OrigClOrdID, out lsOrder);
			}
			if (found)
			{
				if (lsOrder.GetCancelReplaceRequest() != null)
				{
					Reject(request, CxlRejReason.OrderAlreadyInPendingStatus, "order is already being cancelled/replaced ({0})", ((FIXOrderCancelReplaceRequest)request).OrigClOrdID);
					return;
				}

				lsOrder.SetCancelReplaceRequest(request);

				ReadingRecord lsOrderCancelReplaceRequest = new ReadingRecord();
				lsOrderCancelReplaceRequest.SetName(GetClOrdID());
				lsOrderCancelReplaceRequest.SetTitle(lsOrder.GetOrigClOrdId());
				lsOrderCancelReplaceRequest.SetQuantity((int)((FIXOrderCancelReplaceRequest)request).OrderQty);
				lsOrderCancelReplaceRequest.SetAmount(((FIXOrderCancelReplaceRequest)request).Price);
				if (String.IsNullOrWhiteSpace(((FIXOrderCancelReplaceRequest)request).Account))
				{
					lsOrderCancelReplaceRequest.ShortFormat();
				}
				else
				{
					int account;
					if (Int32.TryParse(((FIXOrderCancelReplaceRequest)request).Account, out account))
						lsOrderCancelReplaceRequest.SetTotal(account);
					else
						lsOrderCancelReplaceRequest.ShortFormat();
				}

				// Registered under the new id before sending, because the acceptance or rejection
				// reply comes back under that id.
				lock (locker)
				{
					lsOrdersPendingCancelReplace.Add(lsOrderCancelReplaceRequest.GetName(), lsOrder);
				}

				socket.Send(new RecordPacket(lsOrderCancelReplaceRequest));
			}
			else
			{
				Reject(request, CxlRejReason.UnknownOrder, "cannot find order to be cancelled/replaced ({0})", ((FIXOrderCancelReplaceRequest)request).OrigClOrdID);
			}
		}

		/// <summary>
		/// Builds broker accounts from the cache under its lock, so the copy reflects a single
		/// point in time. The account number becomes the account id, and the cached total value
		/// becomes the BuyingPower.
		/// </summary>
		protected override void OnGetBrokerInfo(BrokerInfo brokerInfo)
		{
			lock (accounts)
			{
				foreach (Portfolio account in accounts.Values)
				{
					BrokerAccount brokerAccount = new BrokerAccount(account.GetItemCount().ToString());
					brokerAccount.BuyingPower = account.GetTotalValue();
					brokerInfo.Accounts.Add(brokerAccount);
					foreach (Quote position in account.GetHoldings().Values)
					{
						BrokerPosition brokerPosition = new BrokerPosition();
						brokerPosition.Symbol = position.GetSymbol();
						// Qty keeps the sign, while LongQty and ShortQty are both non-negative. A
						// volume of -200 gives ShortQty 200, and a volume of 0 sets neither.
						brokerPosition.Qty = position.GetVolume();
						if (position.GetVolume() > 0)
							brokerPosition.LongQty = position.GetVolume();
						if (position.GetVolume() < 0)
							brokerPosition.ShortQty = -position.GetVolume();
						brokerPosition.AddCustomField("closing_price", position.ClosingPrice.ToString());
						brokerAccount.AddPosition(brokerPosition);
					}
				}
			}
		}

		/// <summary>
		/// Dispatches a record body by its one-byte Marker to a typed handler. Markers without a
		/// handler are reported through OnError.
		/// </summary>
		private void RecordReceived(EntityBuilder record)
		{
			byte type = record.Marker;
			if (type == (byte)'P')	// position holding
			{
				OnPositionHolding(record.Create<StockQuote>());
				return;
			}
			if (type == (byte)'D')	// account information
			{
				OnAccountInformation(record.Create<RateCalculator>());
				return;
			}
			if (type == (byte)'T')
			{
				OnPracticeMessage(record.Create<MetricEntry>());
				return;
			}
			if (type == (byte)'V')
			{
				OnSystemMessage(record.Create<NameRecord>());
				return;
			}
			if (type == (byte)'J')
			{
				OnRejectMessage(record.Create<SubtitleProvider>());
				return;
			}
			if (type == (byte)'A')
			{
				OnAcceptanceMessage(record.Create<ReportEntry>());
				return;
			}
			if (type == (byte)'E')
			{
				OnExecutionMessage(record.Create<StatusEntry>());
				return;
			}
			if (type == (byte)'C')
			{
				OnCancelMessage(record.Create<SummaryEntry>());
				return;
			}
			if (type == (byte)'Q')
			{
				OnCancelRejectedMessage(record.Create<CaptionProvider>());
				return;
			}
			if (type == (byte)'B')
			{
				OnBustedTradeMessage(record.Create<CounterEntry>());
				return;
			}
			if (type == (byte)'S')
			{
				OnAdlStatusMessage(record.Create<SecurityInfo>());
				return;
			}
			OnError("unknown message type: {0}", record.ToString());
		}

		// position holding
		private void OnPositionHolding(StockQuote holding)
		{
			lock (accounts)
			{
				Portfolio account;
				// Accounts are created on first sight, so a position may arrive before the
				// account's information record.
				if (!accounts.TryGetValue(holding.GetRank(), out account))
				{
					account = new Portfolio();
					account.SetItemCount(holding.GetRank());
					accounts.Add(holding.GetRank(), account);
				}

				int floatPos = 0;
				String stringPos = holding.GetSymbol();
				// The one-character side gives the sign: L (long) is positive and S (short)
				// negative. Any other value stores a flat position of 0.
				if (stringPos == "L")
					floatPos = holding.GetQuantity();
				else if (stringPos == "S")
					floatPos = -holding.GetQuantity();

				Quote position = new Quote();
				position.SetSymbol(holding.GetExchange());
				position.SetVolume(floatPos);
				position.ClosingPrice = holding.ClosingPrice;
				// Positions are keyed by the value from GetExchange, which is also stored as the
				// symbol, so a later record for the same key replaces the earlier one.
				account.GetHoldings()[holding.GetExchange()] = position;
			}
		}

		// account information
		private void OnAccountInformation(RateCalculator information)
		{
			lock (accounts)
			{
				Portfolio account;
				// Same lazy creation as for positions, keyed by GetBonus. The rate stored here
				// becomes BuyingPower in OnGetBrokerInfo.
				if (!accounts.TryGetValue(information.GetBonus(), out account))
				{
					account = new Portfolio();
					account.SetItemCount(information.GetBonus());
					accounts.Add(information.GetBonus(), account);
				}
				account.SetTotalValue(information.GetRate());
			}
		}

		private void OnPracticeMessage(MetricEntry msgT)
		{
			OnError("required practice but got a {0}", CodeTranslator.TranslateCode(msgT.Key), msgT.Window, msgT.Source, msgT.Sample);
		}

		private void OnSystemMessage(NameRecord msgV)
		{
			OnError("required system but got a {0}", CodeLookupTable.LookupCode(msgV.GetPrimaryName()), KeywordMapper.MapKeyword(msgV.GetSecondaryName()));
		}

		/// <summary>
		/// A rejected order is dropped from both maps before it is reported, so later requests
		/// against it get UnknownOrder. A reject whose Name matches no tracked order is ignored.
		/// </summary>
		private void OnRejectMessage(SubtitleProvider msgJ)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = clordidLsOrders.TryGetValue(msgJ.Name, out lsOrder);
			}
			if (found)
			{
				lock (locker)
				{
					clordidLsOrders.Remove(lsOrder.GetOrigClOrdId());
					origClordidLsOrders.Remove(lsOrder.GetClOrdId());
				}
				ExecutionReport executionReport = CreateExecutionReport(lsOrder, ExecType.Rejected, OrdStatus.Rejected);
				((FIXExecutionReport)executionReport).Text = AliasMapper.MapAlias(msgJ.GetCaption());

				OnExecutionReport(executionReport);
			}
		}

		/// <summary>
		/// An acceptance either confirms a new order or completes a pending cancel/replace. The
		/// original-order map is checked first.
		/// </summary>
		private void OnAcceptanceMessage(ReportEntry msgA)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = clordidLsOrders.TryGetValue(msgA.Name, out lsOrder);
			}
			if (found)
			{
				ExecutionReport executionReport = CreateExecutionReport(lsOrder, ExecType.New, OrdStatus.New);
				OnExecutionReport(executionReport);
				return;
			}
			lock (locker)
			{
				found = lsOrdersPendingCancelReplace.TryGetValue(msgA.Name, out lsOrder);
			}
			if (found)
			{
				// Re-keys the tracker: the old client id and old generated id are removed, and the
				// replace's ClOrdID and new generated id are added. Later cancels and fills then
				// find the order under its new ids.
				lock (locker)
				{
					lsOrdersPendingCancelReplace.Remove(msgA.Name);
					origClordidLsOrders.Remove(((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).OrigClOrdID);
					clordidLsOrders.Remove(lsOrder.GetOrigClOrdId());
					origClordidLsOrders.Add(((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).ClOrdID, lsOrder);
					clordidLsOrders.Add(msgA.Name, lsOrder);
				}
				lsOrder.SetClOrdId(((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).ClOrdID);
				lsOrder.SetOrigClOrdId(msgA.Name);
				// Leaves quantity is the new total less what has already filled. Replacing to 500
				// after 120 filled leaves 380.
				lsOrder.SetLeavesQty((int)((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).OrderQty - lsOrder.GetCumQty());
				ExecutionReport executionReport = CreateExecutionReport(lsOrder, ExecType.Replace, OrdStatus.Replaced);
				((FIXExecutionReport)executionReport).OrigClOrdID = ((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).OrigClOrdID;
				((FIXExecutionReport)executionReport).ClOrdID = ((FIXOrderCancelReplaceRequest)lsOrder.GetCancelReplaceRequest()).ClOrdID;
				((FIXExecutionReport)executionReport).Price = msgA.Average;
				((FIXExecutionReport)executionReport).OrderQty = msgA.Total;
				// Cleared so that a further cancel/replace on this order is allowed.
				lsOrder.SetCancelReplaceRequest(null);
				OnExecutionReport(executionReport);
			}
		}

		/// <summary>
		/// ApplyFill receives Load as the price and Health as the quantity, matching LastPx and
		/// LastQty below. Once leaves reach 0 the order leaves both maps and is reported as filled;
		/// otherwise it stays tracked as partially filled.
		/// </summary>
		private void OnExecutionMessage(StatusEntry msgE)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = clordidLsOrders.TryGetValue(msgE.Name, out lsOrder);
			}
			if (found)
			{
				ExecutionReport executionReport;
				lsOrder.ApplyFill(msgE.Load, msgE.Health);
				if (lsOrder.GetLeavesQty() > 0)
				{
					executionReport = CreateExecutionReport(lsOrder, ExecType.PartialFill, OrdStatus.PartiallyFilled);
				}
				else
				{
					lock (locker)
					{
						clordidLsOrders.Remove(lsOrder.GetOrigClOrdId());
						origClordidLsOrders.Remove(lsOrder.GetClOrdId());
					}
					executionReport = CreateExecutionReport(lsOrder, ExecType.Fill, OrdStatus.Filled);
				}
				((FIXExecutionReport)executionReport).ExecID = msgE.Uptime.ToString();
				((FIXExecutionReport)executionReport).LastPx = msgE.Load;
				((FIXExecutionReport)executionReport).LastQty = msgE.Health;
				OnExecutionReport(executionReport);
			}
		}

		/// <summary>
		/// With no pending cancel request the cancel was not asked for by the client, so ClOrdID
		/// and OrigClOrdID both carry the tracker's current client id. Otherwise the ids come from
		/// the client's cancel request.
		/// </summary>
		private void OnCancelMessage(SummaryEntry msgC)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = clordidLsOrders.TryGetValue(msgC.Name, out lsOrder);
			}
			if (found)
			{
				ExecutionReport executionReport;
				lock (locker)
				{
					clordidLsOrders.Remove(lsOrder.GetOrigClOrdId());
					origClordidLsOrders.Remove(lsOrder.GetClOrdId());
				}
				executionReport = CreateExecutionReport(lsOrder, ExecType.Cancelled, OrdStatus.Cancelled);
				if (lsOrder.GetCancelRequest() == null)
				{
					((FIXExecutionReport)executionReport).ClOrdID = lsOrder.GetClOrdId();
					((FIXExecutionReport)executionReport).OrigClOrdID = lsOrder.GetClOrdId();
				}
				else
				{
					((FIXExecutionReport)executionReport).ClOrdID = ((FIXOrderCancelRequest)lsOrder.GetCancelRequest()).ClOrdID;
					((FIXExecutionReport)executionReport).OrigClOrdID = ((FIXOrderCancelRequest)lsOrder.GetCancelRequest()).OrigClOrdID;
				}
				((FIXExecutionReport)executionReport).Text = ModeTranslator.TranslateMode(msgC.Caption);
				OnExecutionReport(executionReport);
			}
		}

		/// <summary>
		/// The service's Name identifies which request failed. A plain cancel was sent under the
		/// order's tracked id and is found in the first map; a cancel/replace was sent under its
		/// own new id and is found in the pending map. Either way the stored request is rejected
		/// with BrokerOption and cleared so that it can be retried.
		/// </summary>
		private void OnCancelRejectedMessage(CaptionProvider msgQ)
		{
			OrderTracker lsOrder;
			bool found;
			lock (locker)
			{
				found = clordidLsOrders.TryGetValue(msgQ.Name, out lsOrder);
			}
			if (found)
			{
				if (lsOrder.GetCancelRequest() == null)
				{
					OnError("no pending cancel request for {0}", msgQ);
					return;
				}
				Reject(lsOrder.GetCancelRequest(), CxlRejReason.BrokerOption, StringMapper.MapCode(msgQ.GetTitle()));
				lsOrder.SetCancelRequest(null);
				return;
			}
			lock (locker)
			{
				found = lsOrdersPendingCancelReplace.TryGetValue(msgQ.Name, out lsOrder);
			}
			if (found)
			{
				lock (locker)
				{
					lsOrdersPendingCancelReplace.Remove(msgQ.Name);
				}
				Reject(lsOrder.GetCancelReplaceRequest(), CxlRejReason.BrokerOption, StringMapper.MapCode(msgQ.GetTitle()));
				lsOrder.SetCancelReplaceRequest(null);
			}
		}

		private void OnBustedTradeMessage(CounterEntry msgB)
		{
			OnError("required busted but got a {0}", msgB.Hits, StatusTranslator.TranslateStatus(msgB.Code));
		}

		private void OnAdlStatusMessage(SecurityInfo msgS)
		{
			OnError("required adl but got a {0}", ValueNormalizer.MapLabel(msgS.GetIdentifier()));
		}

		/// <summary>
		/// The id is the whole seconds since midnight, a dot, then the counter padded to ten
		/// digits: at most the 16 characters of a record's name. At 34200.5 seconds with counter 7
		/// this gives "34200.0000000007". Interlocked keeps the id unique across threads within one
		/// run.
		/// </summary>
		private String GetClOrdID()
		{
			return String.Format("{0}.{1,10:D10}", (int)DateTime.Now.TimeOfDay.TotalSeconds, Interlocked.Increment(ref counter));
		}

		/// <summary>
		/// Fills a report from the order as first submitted plus the tracker's running AvgPx,
		/// CumQty and LeavesQty. ExecID "-1" and the ids and price are defaults that callers
		/// overwrite where they differ, as after a replace or a fill.
		/// </summary>
		private ExecutionReport CreateExecutionReport(OrderTracker lsOrder, ExecType execType, OrdStatus ordStatus)
		{
			ExecutionReport executionReport = new ExecutionReport();
			((FIXExecutionReport)executionReport).TransactTime = Clock.Now;
			((FIXExecutionReport)executionReport).ClOrdID = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).ClOrdID;
			((FIXExecutionReport)executionReport).ExecID = "-1";
			((FIXExecutionReport)executionReport).Symbol = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).Symbol;
			((FIXExecutionReport)executionReport).SecurityType = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).SecurityType;
			((FIXExecutionReport)executionReport).SecurityExchange = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).SecurityExchange;
			((FIXExecutionReport)executionReport).Currency = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).Currency;
			executionReport.Side = lsOrder.GetNewOrderSingle().Side;
			executionReport.OrdType = lsOrder.GetNewOrderSingle().OrdType;
			executionReport.TimeInForce = lsOrder.GetNewOrderSingle().TimeInForce;
			((FIXExecutionReport)executionReport).OrderQty = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).OrderQty;
			((FIXExecutionReport)executionReport).Price = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).Price;
			((FIXExecutionReport)executionReport).StopPx = ((FIXNewOrderSingle)lsOrder.GetNewOrderSingle()).StopPx;
			((FIXExecutionReport)executionReport).AvgPx = lsOrder.GetAvgPx();
			((FIXExecutionReport)executionReport).CumQty = lsOrder.GetCumQty();
			((FIXExecutionReport)executionReport).LeavesQty = lsOrder.GetLeavesQty();
			executionReport.ExecType = execType;
			executionReport.OrdStatus = ordStatus;
			return executionReport;
		}

		[Category("Server")]
		[DefaultValue("localhost")]
		public string Host
		{
			get { return host; }
			set { host = value; }
		}

		[Category("Server")]
		[DefaultValue(0)]
		public int Port
		{
			get { return port; }
			set { port = value; }
		}

		[Category("Login")]
		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		[Category("Login")]
		[PasswordPropertyText(true)]
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		protected override void OnInitSettings()
		{
			Host = "...";
			Port = 0;
			Username = string.Empty;
			Password = string.Empty;
		}

		/// <summary>
		/// Only host and port produce errors; an empty username is a warning and does not block
		/// connecting.
		/// </summary>
		protected override void OnValidateSettings(ProviderSettingErrorList errors)
		{
			if (string.IsNullOrWhiteSpace(Host))
				errors.AddError("host is not valid");
			if (Port < 0 || Port > 65535)
				errors.AddError("port value of {0} is invalid, port value must be between {1} and {2}", Port, 0, 65535);
			if (string.IsNullOrWhiteSpace(Username))
				errors.AddWarning("username is empty");
		}

		public override byte Id
		{
			get { return (39); }
		}

		public override string Name
		{
			get { return ("Lightspeed"); }
		}

		public override string Title
		{
			get { return ("Lightspeed plugin"); }
		}

		public override string URL
		{
			get { return ("http://www.bradavia.com/drametix/lightspeed/"); }
		}

		/// <summary>
		/// Runs only from Disconnected. The socket, its handlers and the queue thread are created
		/// once and reused on reconnects, so the handlers are never attached twice. Status stays
		/// Connecting after the login is sent, until a login-accepted packet arrives.
		/// </summary>
		protected override void OnConnect()
		{
			if (Status == ProviderStatus.Disconnected)
			{
				SetStatus(ProviderStatus.Connecting);

				if (socket == null)
				{
					socket = new TcpLineClient();
					socket.ErrorOccurred += new EventHandler<ErrorEventArgs>(ErrorHandler);
					socket.MessageReceived += new EventHandler<PacketEventArgs>(InEvent);
					socket.MessageSent += new EventHandler<PacketEventArgs>(OutEvent);
					StartThread();
				}

				socket.Connect(Host, Port);

				ExtendedPacketBase lsLogin = new ErrorPacket();
				lsLogin.SetTitle(Username);
				lsLogin.SetSubject(Password);
				lsLogin.SetRevision(1);
				socket.Send(lsLogin);
			}
		}

		/// <summary>
		/// Sends a HeaderPacket before closing the socket. The status is Disconnecting while this
		/// runs and Disconnected afterwards.
		/// </summary>
		protected override void OnDisconnect()
		{
			if (Status != ProviderStatus.Disconnected && Status != ProviderStatus.Disconnecting)
			{
				SetStatus(ProviderStatus.Disconnecting);
				socket.Send(new HeaderPacket());
				socket.Disconnect();
				SetStatus(ProviderStatus.Disconnected);
			}
		}

		/// <summary>
		/// Setting Disconnected lets OnConnect run again, because OnConnect only acts from that
		/// state.
		/// </summary>
		private void ErrorHandler(object sender, ErrorEventArgs args)
		{
			OnError(args.GetErrorInfo().GetException().Message);
			if (Status != ProviderStatus.Disconnected)
			{
				ResetSequenceNumber();
				SetStatus(ProviderStatus.Disconnected);
			}
		}

		/// <summary>
		/// Only queues the packet, so every handler and report runs on the single queue thread, in
		/// the order packets arrived.
		/// </summary>
		private void InEvent(object sender, PacketEventArgs args)
		{
			queue.Enqueue(args.Packet());
		}

		/// <summary>
		/// Logs sent packets. Exceptions are caught so that a logging failure is reported rather
		/// than raised on the socket's send path.
		/// </summary>
		private void OutEvent(object sender, PacketEventArgs args)
		{
			try
			{
				if (LoggingEnabled)
					QueueLogger(args.Packet());
			}
			catch (Exception ex)
			{
				OnError(ex);
			}
		}

		/// <summary>
		/// Dispatches on the packet tag. Record packets ('S') carry a body whose own marker is
		/// dispatched again in RecordReceived.
		/// </summary>
		private void HandleRead(Packet msg)
		{
			byte type = msg.Tag();
			switch (type)
			{
			case (byte)'+':
				OnTextMessage((TextPacket)msg);
				break;
			case (byte)'A':
				OnLoginAccepted((RangePacket)msg);
				break;
			case (byte)'J':
				OnNameMessage((NamePacket)msg);
				break;
			case (byte)'H':
				OnHeartbeat((EmptyPacket)msg);
				break;
			case (byte)'S':
				OnRecordMessage((PayloadPacket)msg);
				break;
			default:
				OnUnknownMessage((FooterPacket)msg);
				break;
			}
		}

		private void OnTextMessage(TextPacket msg)
		{
			OnError("server message: {0}", msg.Text());
		}

		private void OnUnknownMessage(FooterPacket msg)
		{
			OnError("unknown message type: {0}", msg.ToString());
		}

		/// <summary>
		/// Maps two known rejection names to readable reasons; any other name is reported as it
		/// stands.
		/// </summary>
		private void OnNameMessage(NamePacket msg)
		{
			string reason;
			switch (msg.Name())
			{
			case "AQUAFIN":
				reason = "access denied";
				break;
			case "SELL":
				reason = "request refused";
				break;
			default:
				reason = string.Format("unknown reason ({0})", msg.Name());
				break;
			}
			OnError("server rejected: {0}", reason);
		}

		/// <summary>
		/// Clears cached accounts so that the records that follow start a fresh picture, then
		/// reports Connected.
		/// </summary>
		private void OnLoginAccepted(RangePacket msg)
		{
			ClearAccounts();
			SetStatus(ProviderStatus.Connected);
		}

		/// <summary>
		/// Replies to each heartbeat with a StandardPacket.
		/// </summary>
		private void OnHeartbeat(EmptyPacket msg)
		{
			socket.Send(new StandardPacket());
		}

		private void OnRecordMessage(PayloadPacket msg)
		{
			RecordReceived(msg.Body());
		}

		/// <summary>
		/// Blocks until the loop thread has signalled that it is running. Being a background
		/// thread, it does not keep the process alive.
		/// </summary>
		private void StartThread()
		{
			queue = new BlockingQueue<Packet>();
			Thread thread = new Thread(QueueLoop);
			thread.Name = "LsQueueLoop";
			thread.IsBackground = true;
			ManualResetEvent mre = new ManualResetEvent(false);
			thread.Start(mre);
			mre.WaitOne();
		}

		/// <summary>
		/// Never exits. The one-second Dequeue timeout returns a null that is skipped, and
		/// exceptions are caught per packet, so one bad packet does not stop later ones.
		/// </summary>
		private void QueueLoop(Object obj)
		{
			ManualResetEvent manualResetEvent = (ManualResetEvent)obj;
			manualResetEvent.Set();
			while (true)
			{
				try
				{
					Packet lsReceived = queue.Dequeue((int)TimeSpan.FromSeconds(1).TotalMilliseconds);
					if (lsReceived != null)
					{
						if (LoggingEnabled)
							QueueLogger(lsReceived);
						HandleRead(lsReceived);
					}
				}
				catch (Exception e)
				{
					OnError(e);
				}
			}
		}

		[Browsable(true)]
		public override bool LoggingEnabled
		{
			get { return base.LoggingEnabled; }
			set { base.LoggingEnabled = value; }
		}

		[Category("Logging")]
		[DefaultValue(false)]
		public bool LogHeartbeats
		{
			get { return logheartbeats; }
			set { logheartbeats = value; }
		}

		protected override void OnInitLogging()
		{
			LogHeartbeats = false;
			logFile = new LogFile("Lightspeed");
		}

		/// <summary>
		/// Packets tagged 'H' or 'R' are written only when LogHeartbeats is set; all others are
		/// always written once logging is enabled.
		/// </summary>
		private void QueueLogger(Packet mt)
		{
			byte recordType = mt.Tag();
			if (recordType == 'H' || recordType == 'R')
			{
				if (!LogHeartbeats)
					return;
			}
			logFile.WriteLine(mt.ToString(), true);
		}

		/// <summary>
		/// Explicit interface events forward to the base provider's events, so subscribers through
		/// either path get the same reports.
		/// </summary>
		event ExecutionReportEventHandler IExecutionProvider.ExecutionReport
		{
			add { base.ExecutionReport += value; }
			remove { base.ExecutionReport -= value; }
		}

		event OrderCancelRejectEventHandler IExecutionProvider.OrderCancelReject
		{
			add { base.OrderCancelReject += value; }
			remove { base.OrderCancelReject -= value; }
		}
	}
}
