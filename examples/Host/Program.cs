/*
 * A console host that loads provider plug-ins from its own folder, reads commands from standard
 * input and forwards each one to the matching IProvider interface, printing every event the
 * providers raise. Main initializes the framework and loads the plug-ins, attaching print handlers
 * to each. It then passes each input line to Execute until input ends or quit is typed, and
 * finally joins the history threads, flushes the data store and shuts the providers down. Execute
 * splits a line into words and dispatches to helpers, which build FIX requests or orders under ids
 * from NextId. The helpers share an order map by ClOrdID, a map of live subscriptions and the list
 * of history threads, and all output goes through Print, which locks the writer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DrameTix;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.Shared.Configuration;
using DrameTix.Shared.Controls;
using DrameTix.Shared.Data.Export.CSV;
using DrameTix.Shared.Data.Import.CSV;
using DrameTix.Shared.Data.Import.TAQ;
using DrameTix.Shared.Data.Import.HistoricalData;
using DrameTix.Shared.Data.Import.Instruments;
using DrameTix.Shared.Data.Management.QuantServer;
using OpenQuant.API.Engine;

namespace Host
{
    /// <summary>
    /// The example host: it starts the framework, creates the provider plug-ins found beside it,
    /// and drives them through the IProvider interfaces by commands read from standard input,
    /// printing every event that comes back.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Printed by the help command; the word positions shown here are the ones Execute and the
        /// helpers read, so a change to an argument's place must be made in both.
        /// </summary>
        private const string Help =
@"Commands:
  list                                      the providers: Id, Name, status
  props <provider>                          a provider's properties
  set <provider>|<symbol> <property> <value> set a property of a provider or instrument
  grid <provider>                           the provider's properties in a PropertyGrid window
  connect <provider> | disconnect <provider>
  instrument <symbol> <securityType> [<provider> <providerSymbol> [<exchange> [<currency>]]]
  marketdata <provider> <symbol> [<types> [<depth>]]
                                            subscribe (MDEntryTypes, default 012; MarketDepth, default 1)
  unsubscribe <provider> <symbol> [<types> [<depth>]]
                                            end a subscription made with the same types and depth
  order <provider> <symbol> buy|sell market|limit|stop|stoplimit <qty> [<price>] [<stopPx>]
                                            (a stop order takes only its stopPx)
  cancel <clOrdID>                          a replaced order goes by its replace's ClOrdID
  replace <clOrdID> <qty> [<price>] [<stopPx>]
                                            (a stop order takes only its stopPx; what is not given stays)
  broker <provider>                         the broker's accounts, open orders and positions
  history <provider> <symbol> trade|quote|tick|bar|daily <from yyyy-MM-dd> <to yyyy-MM-dd> [<barSize seconds>]
  cancelhistory <provider> <requestId>
  secdef <provider> [<symbol> [<securityType> [<exchange>]]]
  dialog <name> [<series>|<symbol>]         open a shared dialog: SeriesManager, ObjectViewer <series>,
                                            BarMaker <series>, Export [<series>], NewInstrument,
                                            NewTrade|NewQuote|NewDaily <symbol>, GacBrowser,
                                            CsvImport <files, * and ? allowed>, TaqImport,
                                            NxCoreImport, TapeReplay <tape>[,<begin>,<end>],
                                            Download|SecurityDefinitions <provider>
  wait <seconds>                            let events arrive
  scenario <class>                          run a user scenario (OpenQuant.API)
  quit";

        /// <summary>
        /// Every line of output goes here, and it is also the lock Print takes, so lines printed
        /// from history threads and event handlers do not interleave with the command loop's.
        /// </summary>
        private readonly TextWriter output;
        /// <summary>
        /// Orders by the ClOrdID they were sent under; ReplaceOrder adds the replace's ClOrdID for
        /// the same order object, so both ids lead to it, and no entry is ever removed.
        /// </summary>
        private readonly Dictionary<string, SingleOrder> orders = new Dictionary<string, SingleOrder>();
        // The MDReqID of each subscription, by provider, symbol, types and depth.
        private readonly Dictionary<string, string> subscriptions = new Dictionary<string, string>();
        /// <summary>
        /// History request threads, added under a lock by RequestHistory and joined by WaitRequests
        /// before shutdown.
        /// </summary>
        private readonly List<Thread> requests = new List<Thread>();
        /// <summary>
        /// Counter behind NextId, only changed through Interlocked, so the first id handed out is
        /// H1.
        /// </summary>
        private int nextId;

        public Program(TextWriter output)
        {
            // Main passes Console.Out, but any TextWriter works, since Print is the only writer.
            this.output = output;
        }

        /// <summary>
        /// The grid and dialog commands open Windows Forms windows modally on this thread, and
        /// Windows Forms expects that thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Runs before any plug-in is created and before any manager is used.
            Framework.Init();
            Program host = new Program(Console.Out);
            // Plug-ins are looked for beside the executable, not in the current directory.
            host.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            host.Print("DrameTix example host; type help for the commands");
            string line;
            // The loop ends at end of input (ReadLine gives null, as when a piped file runs out)
            // or at a line that is exactly quit after trimming; unlike other commands this check
            // is case-sensitive, so QUIT reaches Execute as an unknown command.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                host.Execute(line);
            // History threads are background threads, so they are joined first to let their
            // requests finish before the store is flushed and the providers are shut down.
            host.WaitRequests();
            // As the host does on exit, the store is flushed and the providers are shut down,
            // which ends their threads.
            DataManager.Server.Flush();
            // Each provider is shut down on its own, so one that throws is printed and the rest
            // are still shut down.
            foreach (IProvider provider in ProviderManager.Providers)
            {
                try
                {
                    provider.Shutdown();
                }
                catch (Exception ex)
                {
                    host.Print("{0}: error {1}", provider.Name, ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates each provider found in the assemblies of a folder; the providers register
        /// themselves with ProviderManager.
        /// </summary>
        public void LoadPlugins(string folder)
        {
            // Every dll in the folder is tried, framework assemblies included; one that cannot be
            // loaded or cannot list its types is skipped without a message.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    // Only public types are listed, so a non-public provider class is never
                    // created.
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    // Only concrete types that implement IProvider and have a public parameterless
                    // constructor are created; interfaces count as abstract and are skipped too.
                    if (type.IsAbstract || !typeof(IProvider).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                        continue;
                    try
                    {
                        // Activator wraps an exception from the constructor in a
                        // TargetInvocationException, which is why the message printed below is the
                        // inner exception's when there is one.
                        IProvider provider = (IProvider)Activator.CreateInstance(type);
                        // A provider of the other host's API (OpenQuant.API) is registered by its
                        // host; the others have added themselves, and Add returns true for them.
                        ProviderManager.Add(provider);
                        // Handlers are attached once for each provider created here.
                        Attach(provider);
                    }
                    catch (Exception ex)
                    {
                        Print("{0} could not be created: {1}", type.FullName, (ex.InnerException ?? ex).Message);
                    }
                }
            }
        }

        /// <summary>
        /// Listens to every event a provider raises and prints it.
        /// </summary>
        private void Attach(IProvider provider)
        {
            // The status is read when the event fires, so the new status is printed.
            provider.StatusChanged += delegate { Print("{0}: status {1}", provider.Name, provider.Status); };
            provider.Error += delegate (ProviderErrorEventArgs args) { Print("{0}: error {1}", provider.Name, args.Error.Message); };
            // A provider may implement several of the interfaces below; each is checked on its own
            // and gets its own handlers.
            IMarketDataProvider marketData = provider as IMarketDataProvider;
            if (marketData != null)
            {
                marketData.NewQuote += delegate (object sender, QuoteEventArgs args) { Print("{0}: quote {1} {2}", provider.Name, args.Instrument.Symbol, args.Quote); };
                marketData.NewTrade += delegate (object sender, TradeEventArgs args) { Print("{0}: trade {1} {2}", provider.Name, args.Instrument.Symbol, args.Trade); };
                marketData.NewBar += delegate (object sender, BarEventArgs args) { Print("{0}: bar {1} {2}", provider.Name, args.Instrument.Symbol, args.Bar); };
                marketData.NewMarketDepth += delegate (object sender, MarketDepthEventArgs args) { Print("{0}: depth {1} {2}", provider.Name, args.Instrument.Symbol, args.MarketDepth); };
                // The MDReqID shown is the one RequestMarketData printed when it sent the request.
                marketData.MarketDataRequestReject += delegate (object sender, MarketDataRequestRejectEventArgs args) { Print("{0}: market data request {1} rejected: {2}", provider.Name, args.MarketDataRequestReject.MDReqID, args.MarketDataRequestReject.Text); };
            }
            IExecutionProvider execution = provider as IExecutionProvider;
            if (execution != null)
            {
                // The report's ClOrdID is the id the order, cancel or replace command printed, and
                // cancel and replace take it.
                execution.ExecutionReport += delegate (object sender, ExecutionReportEventArgs args)
                {
                    ExecutionReport report = args.ExecutionReport;
                    Print("{0}: execution report {1} {2} {3} filled {4} of {5} at {6} {7}", provider.Name, report.ClOrdID, report.ExecType, report.OrdStatus, report.CumQty, report.OrderQty, report.AvgPx, report.Text);
                };
                // ClOrdID here is the cancel's or replace's own id, not the order's.
                execution.OrderCancelReject += delegate (object sender, OrderCancelRejectEventArgs args)
                {
                    OrderCancelReject reject = args.OrderCancelReject;
                    Print("{0}: cancel reject {1} ({2}) {3}", provider.Name, reject.ClOrdID, reject.CxlRejReason, reject.Text);
                };
            }
            IHistoricalDataProvider history = provider as IHistoricalDataProvider;
            if (history != null)
            {
                // Every historical event carries the RequestId printed by the history command,
                // which cancelhistory takes.
                history.NewHistoricalTrade += delegate (object sender, HistoricalTradeEventArgs args) { Print("{0}: {1} trade {2}", provider.Name, args.RequestId, args.Trade); };
                history.NewHistoricalQuote += delegate (object sender, HistoricalQuoteEventArgs args) { Print("{0}: {1} quote {2}", provider.Name, args.RequestId, args.Quote); };
                history.NewHistoricalBar += delegate (object sender, HistoricalBarEventArgs args) { Print("{0}: {1} bar {2}", provider.Name, args.RequestId, args.Bar); };
                history.HistoricalDataRequestCompleted += delegate (object sender, HistoricalDataEventArgs args) { Print("{0}: {1} completed, {2} objects", provider.Name, args.RequestId, args.DataLength); };
                history.HistoricalDataRequestCancelled += delegate (object sender, HistoricalDataEventArgs args) { Print("{0}: {1} cancelled", provider.Name, args.RequestId); };
                history.HistoricalDataRequestError += delegate (object sender, HistoricalDataErrorEventArgs args) { Print("{0}: {1} error: {2}", provider.Name, args.RequestId, args.Message); };
            }
            IInstrumentProvider instruments = provider as IInstrumentProvider;
            if (instruments != null)
            {
                // One event per definition received; TotNoRelatedSym is printed as the size of the
                // whole answer.
                instruments.SecurityDefinition += delegate (object sender, SecurityDefinitionEventArgs args)
                {
                    FIXSecurityDefinition definition = args.SecurityDefinition;
                    Print("{0}: security definition {1} of {2}: {3} {4} {5} {6}", provider.Name, definition.SecurityResponseID, definition.TotNoRelatedSym, definition.Symbol, definition.SecurityType, definition.SecurityExchange, definition.Currency);
                };
            }
        }

        public void Execute(string line)
        {
            // Words are split at spaces; one in double quotes may hold spaces.
            string[] words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Cast<Match>().Select(match => match.Groups[1].Success ? match.Groups[1].Value : match.Value).ToArray();
            // An empty or blank line has no words and is ignored.
            if (words.Length == 0)
                return;
            try
            {
                // Command names are matched without regard to case.
                switch (words[0].ToLowerInvariant())
                {
                    case "help":
                        Print(Help);
                        break;
                    case "list":
                        foreach (IProvider provider in ProviderManager.Providers)
                            Print("{0,4} {1,-16} {2}", provider.Id, provider.Name, provider.Status);
                        break;
                    case "props":
                        PrintProperties(GetProvider(words[1]));
                        break;
                    case "set":
                        // The first word is looked up as an instrument symbol first and as a
                        // provider only when no instrument has it; the value is every word after
                        // the property joined by single spaces, so set IB Host a b sets a b, and
                        // with no value word it is the empty string.
                        SetProperty((object)InstrumentManager.Instruments[words[1]] ?? GetProvider(words[1]), words[2], string.Join(" ", words, 3, words.Length - 3));
                        break;
                    case "grid":
                        ShowProperties(GetProvider(words[1]));
                        break;
                    case "connect":
                        GetProvider(words[1]).Connect();
                        break;
                    case "disconnect":
                        GetProvider(words[1]).Disconnect();
                        break;
                    case "instrument":
                        AddInstrument(words);
                        break;
                    case "marketdata":
                    case "unsubscribe":
                        // Types default to 012 and depth to 1; unsubscribe must repeat the
                        // subscription's types and depth to find its MDReqID. A provider without
                        // the interface gives an InvalidCastException, printed by the general
                        // handler below.
                        RequestMarketData((IMarketDataProvider)GetProvider(words[1]), GetInstrument(words[2]), words.Length > 3 ? words[3] : "012", words.Length > 4 ? int.Parse(words[4], CultureInfo.InvariantCulture) : 1, words[0].Equals("unsubscribe", StringComparison.OrdinalIgnoreCase));
                        break;
                    case "order":
                        SendOrder(words);
                        break;
                    case "cancel":
                        // The id typed becomes OrigClOrdID, so after a replace the order is
                        // cancelled by the replace's ClOrdID.
                        CancelOrder(GetOrder(words[1]), words[1]);
                        break;
                    case "replace":
                        ReplaceOrder(GetOrder(words[1]), words);
                        break;
                    case "broker":
                        PrintBrokerInfo(((IExecutionProvider)GetProvider(words[1])).GetBrokerInfo());
                        break;
                    case "history":
                        RequestHistory(words);
                        break;
                    case "cancelhistory":
                        ((IHistoricalDataProvider)GetProvider(words[1])).CancelHistoricalDataRequest(words[2]);
                        break;
                    case "secdef":
                        RequestSecurityDefinitions((IInstrumentProvider)GetProvider(words[1]), words.Length > 2 ? words[2] : null, words.Length > 3 ? words[3] : null, words.Length > 4 ? words[4] : null);
                        break;
                    case "dialog":
                        ShowDialog(words[1], words.Length > 2 ? words[2] : null);
                        break;
                    case "wait":
                        // Blocks the command loop for the given seconds, parsed with the invariant
                        // culture, so 2.5 waits two and a half seconds.
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
                        break;
                    case "scenario":
                        RunScenario(words[1]);
                        break;
                    default:
                        Print("Unknown command {0}; type help", words[0]);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // Reading a word the user did not type throws this, which is the usual sign of a
                // command given too few words.
                Print("Missing arguments; type help");
            }
            catch (Exception ex)
            {
                // Lookup failures, parse errors and casts to an interface a provider lacks all end
                // here, printed with the exception's type name.
                Print("{0}: {1}", ex.GetType().Name, ex.Message);
            }
        }

        /// <summary>
        /// Works on a copy of the list; the threads were started by RequestHistory and each Join
        /// returns at once for a thread that has already finished.
        /// </summary>
        public void WaitRequests()
        {
            foreach (Thread thread in requests.ToArray())
                thread.Join();
        }

        /// <summary>
        /// A provider is found by name without regard to case or by its Id as decimal text; the
        /// first match in ProviderManager's order wins.
        /// </summary>
        private IProvider GetProvider(string name)
        {
            foreach (IProvider provider in ProviderManager.Providers)
                if (provider.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || provider.Id.ToString() == name)
                    return provider;
            // The ArgumentException is printed by Execute, as are the ones from the lookups below.
            throw new ArgumentException("No provider " + name);
        }

        private static Instrument GetInstrument(string symbol)
        {
            // Null here means no instrument has that symbol.
            Instrument instrument = InstrumentManager.Instruments[symbol];
            if (instrument == null)
                throw new ArgumentException("No instrument " + symbol + "; add it with the instrument command");
            return instrument;
        }

        /// <summary>
        /// Only orders sent or replaced by this host in this run can be found.
        /// </summary>
        private SingleOrder GetOrder(string clOrdID)
        {
            SingleOrder order;
            if (!orders.TryGetValue(clOrdID, out order))
                throw new ArgumentException("No order " + clOrdID);
            return order;
        }

        /// <summary>
        /// Only browsable properties are printed, which are the ones the grid command shows by
        /// default.
        /// </summary>
        private void PrintProperties(object target)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(target))
                if (property.IsBrowsable)
                    Print("  {0} = {1}", property.Name, property.GetValue(target));
        }

        /// <summary>
        /// The property's TypeConverter turns the invariant text into its type, so true sets a bool
        /// and 7496 an int; the name lookup is case-sensitive.
        /// </summary>
        private static void SetProperty(object target, string name, string text)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(target)[name];
            if (property == null)
                throw new ArgumentException("No property " + name);
            property.SetValue(target, property.Converter.ConvertFromInvariantString(text));
        }

        /// <summary>
        /// The window is modal, so the command loop waits until it is closed; the using block
        /// disposes it afterwards.
        /// </summary>
        private static void ShowProperties(object target)
        {
            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                grid.Dock = DockStyle.Fill;
                grid.SelectedObject = target;
                form.Text = "Properties";
                form.Size = new System.Drawing.Size(420, 560);
                form.Controls.Add(grid);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// For instrument AAPL CS IB AAPL SMART USD, AAPL is made with security type CS and given
        /// an alternate id under the provider's Name (even if it was typed by Id) with symbol AAPL,
        /// exchange SMART and currency USD; a provider word with no provider symbol after it is
        /// ignored.
        /// </summary>
        private void AddInstrument(string[] words)
        {
            Instrument instrument = new Instrument(words[1], words[2]);
            if (words.Length > 4)
                instrument.AddAltID(GetProvider(words[3]).Name, words[4], words.Length > 5 ? words[5] : null, words.Length > 6 ? words[6] : null);
            Print("Instrument {0} ({1}) added", instrument.Symbol, instrument.SecurityType);
        }

        /// <summary>
        /// For provider 3, AAPL, types 012 and depth 1, the key is 3 AAPL 012 1. A subscribe stores
        /// a new id such as H5 under it, and an unsubscribe with the same key takes H5 back and
        /// removes it; an unsubscribe with no match gets a fresh id. A second subscribe with the
        /// same key overwrites the stored id, so only the latest one can be ended by key.
        /// </summary>
        private void RequestMarketData(IMarketDataProvider provider, Instrument instrument, string entryTypes, int depth, bool unsubscribe)
        {
            FIXMarketDataRequest request = new FIXMarketDataRequest();
            // An unsubscribe goes under the MDReqID of the subscription it ends.
            string key = string.Join(" ", ((IProvider)provider).Id, instrument.Symbol, entryTypes, depth);
            string id;
            if (!unsubscribe || !subscriptions.TryGetValue(key, out id))
                id = NextId();
            if (unsubscribe)
                subscriptions.Remove(key);
            else
                subscriptions[key] = id;
            request.MDReqID = id;
            // In FIX, SubscriptionRequestType 1 subscribes to a snapshot and updates and 2 ends
            // the subscription of the same MDReqID.
            request.SubscriptionRequestType = unsubscribe ? '2' : '1';
            request.MarketDepth = depth;
            // Each character becomes one MDEntryType group; in FIX 0 is bid, 1 offer and 2 trade,
            // so 012 adds three groups.
            foreach (char type in entryTypes)
            {
                FIXMDEntryTypesGroup entryType = new FIXMDEntryTypesGroup();
                entryType.MDEntryType = type;
                request.AddGroup(entryType);
            }
            // One related-symbol group with the platform symbol; RequestRecord.Symbol reads back
            // the first such group of a request.
            FIXRelatedSymGroup symbol = new FIXRelatedSymGroup();
            symbol.Symbol = instrument.Symbol;
            symbol.SecurityType = instrument.SecurityType;
            request.AddGroup(symbol);
            Print("Market data request {0}", request.MDReqID);
            provider.SendMarketDataRequest(request);
        }

        /// <summary>
        /// For order IB AAPL buy limit 100 150.5 this sends a limit buy of 100 at 150.5; any side
        /// word other than buy sells, and an unknown type word sends a market order.
        /// </summary>
        private void SendOrder(string[] words)
        {
            IExecutionProvider provider = (IExecutionProvider)GetProvider(words[1]);
            Instrument instrument = GetInstrument(words[2]);
            Side side = words[3].Equals("buy", StringComparison.OrdinalIgnoreCase) ? Side.Buy : Side.Sell;
            double qty = double.Parse(words[5], CultureInfo.InvariantCulture);
            // The price is 0 when not given; for a stop order this word is the stop price, as the
            // help says.
            double price = words.Length > 6 ? double.Parse(words[6], CultureInfo.InvariantCulture) : 0;
            SingleOrder order;
            switch (words[4].ToLowerInvariant())
            {
                case "limit":
                    order = new LimitOrder(provider, PortfolioManager.DefaultPortfolio, instrument, side, qty, price);
                    break;
                case "stop":
                    order = new MarketOrder(provider, PortfolioManager.DefaultPortfolio, instrument, side, qty);
                    order.OrdType = OrdType.Stop;
                    order.StopPx = price;
                    break;
                case "stoplimit":
                    order = new LimitOrder(provider, PortfolioManager.DefaultPortfolio, instrument, side, qty, price);
                    order.OrdType = OrdType.StopLimit;
                    // A stop-limit order needs both prices, the limit at the sixth word and the
                    // stop at the seventh, or the missing-arguments message is printed.
                    order.StopPx = double.Parse(words[7], CultureInfo.InvariantCulture);
                    break;
                default:
                    order = new MarketOrder(provider, PortfolioManager.DefaultPortfolio, instrument, side, qty);
                    break;
            }
            // The ClOrdID is set and recorded before sending, so reports that arrive at once can
            // already be matched to the order by its id.
            order.ClOrdID = NextId();
            order.TransactTime = Clock.Now;
            // Every order from this command is a day order.
            order.TimeInForce = TimeInForce.Day;
            orders[order.ClOrdID] = order;
            // The order is also registered with OrderManager before it is sent.
            OrderManager.Orders.All.Add(order);
            Print("Order {0} sent", order.ClOrdID);
            provider.SendNewOrderSingle(order);
        }

        private void CancelOrder(SingleOrder order, string origClOrdID)
        {
            // The cancel gets its own new ClOrdID, and OrigClOrdID names the order as typed;
            // symbol, side and quantity are copied from the order object.
            OrderCancelRequest request = new OrderCancelRequest();
            request.ClOrdID = NextId();
            request.OrigClOrdID = origClOrdID;
            request.Symbol = order.Symbol;
            request.Side = order.Side;
            request.OrderQty = order.OrderQty;
            request.TransactTime = Clock.Now;
            Print("Cancel {0} for order {1}", request.ClOrdID, origClOrdID);
            order.Provider.SendOrderCancelRequest(request);
        }

        /// <summary>
        /// Replaces an order with a new quantity and, where given, a new price and stop price,
        /// read as the order command reads them; what is not given stays the order's.
        /// </summary>
        private void ReplaceOrder(SingleOrder order, string[] words)
        {
            // For a limit order, replace H3 200 151 sets quantity 200 and price 151 and keeps the
            // stop price; for a stop order, replace H3 200 149 sets the stop price to 149 and
            // keeps the price; for a stop-limit order, replace H3 200 151 150 sets both.
            string origClOrdID = words[1];
            // A stop order's one price is its stop price, as in the order command.
            bool stop = order.OrdType == OrdType.Stop;
            // Index of the word read as the stop price: the third for a stop order, the fourth for
            // every other type.
            int stopPxAt = stop ? 3 : 4;
            OrderCancelReplaceRequest request = new OrderCancelReplaceRequest();
            request.ClOrdID = NextId();
            request.OrigClOrdID = origClOrdID;
            request.Symbol = order.Symbol;
            request.Side = order.Side;
            request.OrdType = order.OrdType;
            request.OrderQty = double.Parse(words[2], CultureInfo.InvariantCulture);
            request.Price = !stop && words.Length > 3 ? double.Parse(words[3], CultureInfo.InvariantCulture) : order.Price;
            request.StopPx = words.Length > stopPxAt ? double.Parse(words[stopPxAt], CultureInfo.InvariantCulture) : order.StopPx;
            request.TimeInForce = order.TimeInForce;
            request.TransactTime = Clock.Now;
            Print("Replace {0} for order {1}", request.ClOrdID, origClOrdID);
            // The replace's ClOrdID also leads to the same order, so a later cancel or replace can
            // name it.
            orders[request.ClOrdID] = order;
            order.Provider.SendOrderCancelReplaceRequest(request);
        }

        private void PrintBrokerInfo(BrokerInfo info)
        {
            // Per account: its fields with their currency, then the broker's open orders and the
            // positions it reports.
            foreach (BrokerAccount account in info.Accounts)
            {
                Print("Account {0}: buying power {1}", account.Name, account.BuyingPower);
                foreach (BrokerAccountField field in account.Fields)
                    Print("  {0} = {1} {2}", field.Name, field.Value, field.Currency);
                foreach (BrokerOrder order in account.Orders)
                    Print("  order {0} {1} {2} {3} {4} at {5} {6}", order.OrderID, order.Symbol, order.Side, order.OrdType, order.OrderQty, order.Price, order.OrdStatus);
                foreach (BrokerPosition position in account.Positions)
                    Print("  position {0} {1}", position.Symbol, position.Qty);
            }
        }

        /// <summary>
        /// For history IB AAPL bar &lt;from&gt; &lt;to&gt; 60 this asks for 60-second bars between
        /// the two days; the type word is parsed without regard to case and the dates only as
        /// yyyy-MM-dd.
        /// </summary>
        private void RequestHistory(string[] words)
        {
            IHistoricalDataProvider provider = (IHistoricalDataProvider)GetProvider(words[1]);
            HistoricalDataRequest request = new HistoricalDataRequest();
            request.Instrument = GetInstrument(words[2]);
            request.DataType = (HistoricalDataType)Enum.Parse(typeof(HistoricalDataType), words[3], true);
            request.BeginDate = DateTime.ParseExact(words[4], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            request.EndDate = DateTime.ParseExact(words[5], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (words.Length > 6)
                request.BarSize = long.Parse(words[6], CultureInfo.InvariantCulture);
            // The RequestId is printed before sending so that cancelhistory can be typed while the
            // request runs.
            Print("History request {0}", request.RequestId);
            // A provider answers a request on the caller's thread, so each runs on its own.
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    // An exception here would end the thread unseen, so it is caught and printed.
                    provider.SendHistoricalDataRequest(request);
                }
                catch (Exception ex)
                {
                    Print("{0}: error {1}", ((IProvider)provider).Name, ex.Message);
                }
            });
            // A background thread does not keep the process alive by itself; Main joins them
            // through WaitRequests at the end.
            thread.IsBackground = true;
            // The list is locked while a thread is added.
            lock (requests)
                requests.Add(thread);
            thread.Start();
        }

        private void RequestSecurityDefinitions(IInstrumentProvider provider, string symbol, string securityType, string exchange)
        {
            FIXSecurityDefinitionRequest request = new FIXSecurityDefinitionRequest();
            request.SecurityReqID = NextId();
            // In FIX, SecurityRequestType 3 asks for a list of securities, filtered by whichever
            // of symbol, type and exchange are set.
            request.SecurityRequestType = 3;
            // A star leaves the symbol unset, so a type or exchange can be given without one, as
            // in secdef IB * FUT.
            if (symbol != null && symbol != "*")
                request.Symbol = symbol;
            if (securityType != null)
                request.SecurityType = securityType;
            if (exchange != null)
                request.SecurityExchange = exchange;
            Print("Security definition request {0}", request.SecurityReqID);
            provider.SendSecurityDefinitionRequest(request);
        }

        /// <summary>
        /// Creates the scenario class of the assemblies loaded beside the host and runs it, as the
        /// other host runs a solution's scenario.
        /// </summary>
        private void RunScenario(string name)
        {
            // Every assembly loaded in the process is searched, including the plug-ins loaded from
            // the host's folder; the name must be the full type name with its namespace, and the
            // first assembly that has it wins.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null && typeof(Scenario).IsAssignableFrom(type))
                {
                    Scenario scenario = (Scenario)Activator.CreateInstance(type);
                    // The handler is attached before Run so the start is printed.
                    scenario.Started += delegate { Print("Scenario {0} started", name); };
                    scenario.Run();
                    return;
                }
            }
            throw new ArgumentException("No scenario " + name);
        }

        /// <summary>
        /// Opens a dialog of DrameTix.Shared as the host does, with the store's series or the
        /// instrument it needs, and takes in what it gives back.
        /// </summary>
        private void ShowDialog(string name, string argument)
        {
            // Dialog names are matched without regard to case; the argument is a series name, a
            // symbol, a provider, a file pattern or a tape, depending on the dialog.
            switch (name.ToLowerInvariant())
            {
                case "seriesmanager":
                    ShowDialog(new SeriesManagerForm());
                    break;
                case "objectviewer":
                    ShowDialog(new ObjectViewer(GetSeries(argument)));
                    break;
                case "barmaker":
                    ShowDialog(new BarMakerForm(DataManager.Server.File, GetSeries(argument)));
                    break;
                case "export":
                    // Without a series name, every series of the store is offered for export.
                    if (argument == null)
                    {
                        ExportSeriesForm exportAll = new ExportSeriesForm();
                        exportAll.SetDataSeriesList(DataManager.Server.GetDataSeries());
                        ShowDialog(exportAll);
                        break;
                    }
                    ExportSingleSeriesForm export = new ExportSingleSeriesForm();
                    export.SetDataSeries(GetSeries(argument));
                    ShowDialog(export);
                    break;
                case "download":
                    DownloadForm download = new DownloadForm();
                    download.SetProvider((IHistoricalDataProvider)GetProvider(argument));
                    ShowDialog(download);
                    // The downloaded objects reach the store's files with the file's Flush.
                    DataManager.Server.Flush();
                    PrintSeries();
                    break;
                case "securitydefinitions":
                    // The instruments before the dialog are kept so that only those added by it
                    // are printed afterwards.
                    List<Instrument> known = new List<Instrument>((Instrument[])InstrumentManager.Instruments);
                    SecurityDefinitionListForm definitions = new SecurityDefinitionListForm();
                    definitions.SetProvider((IInstrumentProvider)GetProvider(argument));
                    ShowDialog(definitions);
                    foreach (Instrument instrument in InstrumentManager.Instruments)
                        if (!known.Contains(instrument))
                            Print("Instrument {0} ({1}) added", instrument.Symbol, instrument.SecurityType);
                    break;
                case "newinstrument":
                    NewInstrumentForm newInstrument = new NewInstrumentForm();
                    if (ShowDialog(newInstrument) == DialogResult.OK)
                        AddInstrument(new string[] { "instrument", newInstrument.Symbol, newInstrument.SecurityType });
                    break;
                case "newtrade":
                    NewTradeForm newTrade = new NewTradeForm();
                    newTrade.SetInstrument(GetInstrument(argument));
                    if (ShowDialog(newTrade) == DialogResult.OK)
                        AddToSeries(GetInstrument(argument), "Trade", newTrade.GetTrade());
                    break;
                case "newquote":
                    NewQuoteForm newQuote = new NewQuoteForm();
                    newQuote.SetInstrument(GetInstrument(argument));
                    if (ShowDialog(newQuote) == DialogResult.OK)
                        AddToSeries(GetInstrument(argument), "Quote", newQuote.GetQuote());
                    break;
                case "newdaily":
                    NewDailyForm newDaily = new NewDailyForm();
                    newDaily.SetInstrument(GetInstrument(argument));
                    if (ShowDialog(newDaily) == DialogResult.OK)
                        AddToSeries(GetInstrument(argument), "Daily", newDaily.GetDaily());
                    break;
                case "gacbrowser":
                    GacBrowserForm gacBrowser = new GacBrowserForm();
                    if (ShowDialog(gacBrowser) == DialogResult.OK)
                        foreach (AssemblyName assembly in gacBrowser.SelectedAssemblies)
                            Print("Selected {0}", assembly.FullName);
                    break;
                case "csvimport":
                    // The file pattern is expanded first, so a pattern that matches nothing fails
                    // before the wizard opens.
                    ShowDialog(new ImportWizard(GetFiles(argument)));
                    PrintSeries();
                    break;
                case "taqimport":
                    ShowDialog(new TAQImportForm());
                    PrintSeries();
                    break;
                case "nxcoreimport":
                    ShowDialog(new DrameTix.Shared.Data.Import.NxCore.ImportForm());
                    break;
                case "tapereplay":
                    // What the NxCore import gives the replay: the tape, the instruments (here the
                    // host's), trades and quotes, and the time of day from and to (none if not given).
                    string[] tape = argument.Split(',');
                    TapeReplay.ReplayForm replay = new TapeReplay.ReplayForm();
                    // With tape,09:30,16:00 the replay runs from 09:30 to 16:00 of each day; with
                    // only the tape, or with a begin time but no end, both are null.
                    replay.Configure(tape[0], (Instrument[])InstrumentManager.Instruments, true, true, tape.Length > 2 ? TimeSpan.Parse(tape[1], CultureInfo.InvariantCulture) : (TimeSpan?)null, tape.Length > 2 ? TimeSpan.Parse(tape[2], CultureInfo.InvariantCulture) : (TimeSpan?)null);
                    ShowDialog(replay);
                    PrintSeries();
                    break;
                default:
                    throw new ArgumentException("No dialog " + name + "; type help");
            }
        }

        private static DialogResult ShowDialog(Form form)
        {
            // The form is disposed once the modal dialog returns; the result is read first.
            using (form)
                return form.ShowDialog();
        }

        private static FileSeries GetSeries(string name)
        {
            // Null here means the store has no series of that name; the names are the ones
            // PrintSeries lists.
            FileSeries series = DataManager.Server.File.Series[name];
            if (series == null)
                throw new ArgumentException("No series " + name + " in the data store");
            return series;
        }

        /// <summary>
        /// The files a path names, with * and ? in its last part, in the order of their names.
        /// </summary>
        private static FileInfo[] GetFiles(string path)
        {
            // A relative path is taken from the current directory and wildcards work only in its
            // last part, so data\*.csv lists every csv file in the data folder below it.
            string[] files = Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Environment.CurrentDirectory, path)), Path.GetFileName(path));
            if (files.Length == 0)
                throw new ArgumentException("No file " + path);
            // Sorted by full path with the default string comparison, so the import gets its files
            // in a fixed order.
            Array.Sort(files);
            return Array.ConvertAll(files, file => new FileInfo(file));
        }

        private void PrintSeries()
        {
            foreach (FileSeries series in DataManager.Server.File.Series)
                Print("{0}: {1} objects", series.Name, series.Count);
        }

        /// <summary>
        /// Adds the object to the instrument's series of that name, which is made when missing.
        /// </summary>
        private void AddToSeries(Instrument instrument, string name, DrameTix.Data.IDataObject obj)
        {
            // The series is named Trade, Quote or Daily by the callers; a null from GetDataSeries
            // means it does not exist yet and it is added.
            IDataSeries series = DataManager.GetDataSeries(instrument, name) ?? DataManager.AddDataSeries(instrument, name);
            // The object is stored under its own DateTime, and Flush writes it to the store right
            // away.
            series.Add(obj.DateTime, obj);
            series.Flush();
            Print("{0}: {1} objects, the last {2}", series.Name, series.Count, obj);
        }

        private string NextId()
        {
            // One sequence serves MDReqIDs, ClOrdIDs and SecurityReqIDs, so no two requests of a
            // run share an id; a new run starts again at H1.
            return "H" + Interlocked.Increment(ref nextId);
        }

        private void Print(string format, params object[] args)
        {
            // Text without arguments is written as it is, so the help text and messages with
            // braces are never formatted and cannot throw a FormatException.
            lock (output)
                output.WriteLine(args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
