// Stands in for the MBT SDK's quote library (MBTQUOTELib): the quote servers' connection state and
// the level 1 quotes, trades (time and sales) and level 2 of the symbols a client advises, at each
// step of the stand-in's market (ComMgr.cs). Plain classes with only the members the MBTrading
// provider calls.
using System;
using System.Collections.Generic;
using MBTCOMLib;
using MBTORDERSLib;

namespace MBTQUOTELib
{
    public delegate void QuoteConnectionStateChangeEvent(enumServerIndex serverIndex, enumConnectionState dwNewState);

    public enum enumMarketSide
    {
        enumMarketSideBid,
        enumMarketSideOffer
    }

    public struct QUOTERECORD
    {
        public string bstrSymbol;
        public DateTime UTCDateTime;
        public double dBid;
        public int lBidSize;
        public double dAsk;
        public int lAskSize;
    }

    public struct TSRECORD
    {
        public string bstrSymbol;
        public DateTime UTCDateTime;
        public double dPrice;
        public int lSize;
    }

    /// <summary>
    /// One price level of one market maker (MMID) on one side of the book.
    /// </summary>
    public struct LEVEL2RECORD
    {
        public string bstrSymbol;
        public enumMarketSide side;
        public DateTime UTCTime;
        public string bstrMMID;
        public string bstrSource;
        public double dPrice;
        public int lSize;
    }

    /// <summary>
    /// An option's quote; the stand-in streams no options.
    /// </summary>
    public struct OPTIONSRECORD
    {
    }

    /// <summary>
    /// The client of a subscription, called with its symbols' data.
    /// </summary>
    public interface IMbtQuotesNotify
    {
        void OnQuoteData(ref QUOTERECORD pQuote);
        void OnTSData(ref TSRECORD pRec);
        void OnLevel2Data(ref LEVEL2RECORD pRec);
    }

    public class MbtQuotes
    {
        private const int Level1 = 1, Level2 = 2, TimeAndSales = 4;

        private readonly MbtComMgr comMgr;
        /// <summary>
        /// The data types (Level1, Level2, TimeAndSales, or'ed) advised, by client and symbol.
        /// </summary>
        private readonly Dictionary<IMbtQuotesNotify, Dictionary<string, int>> advised = new Dictionary<IMbtQuotesNotify, Dictionary<string, int>>();

        internal MbtQuotes(MbtComMgr comMgr)
        {
            this.comMgr = comMgr;
        }

        public event QuoteConnectionStateChangeEvent OnQuoteConnectionStateChange;

        /// <summary>
        /// The symbol's data of the type (1 level 1, 2 level 2, 4 time and sales) go to the client
        /// from the market's next step on.
        /// </summary>
        public void AdviseSymbol(IMbtQuotesNotify notify, string symbol, int type)
        {
            lock (advised)
            {
                Dictionary<string, int> symbols;
                if (!advised.TryGetValue(notify, out symbols))
                    advised.Add(notify, symbols = new Dictionary<string, int>());
                int types;
                symbols.TryGetValue(symbol, out types);
                symbols[symbol] = types | type;
            }
        }

        public void UnadviseSymbol(IMbtQuotesNotify notify, string symbol, int type)
        {
            lock (advised)
            {
                Dictionary<string, int> symbols;
                int types;
                if (advised.TryGetValue(notify, out symbols) && symbols.TryGetValue(symbol, out types))
                    symbols[symbol] = types & ~type;
            }
        }

        public void UnadviseAll(IMbtQuotesNotify notify)
        {
            lock (advised)
                advised.Remove(notify);
        }

        /// <summary>
        /// Closes the connections to both quote servers.
        /// </summary>
        public void Disconnect()
        {
            lock (advised)
                advised.Clear();
            comMgr.Post(delegate { SetState(enumServerIndex.SERVER_INDEX_NYC_QUOTE, enumConnectionState.enumConnectionState_CLOSED); });
            comMgr.Post(delegate { SetState(enumServerIndex.SERVER_INDEX_CHICAGO_QUOTE, enumConnectionState.enumConnectionState_CLOSED); });
        }

        internal void SetState(enumServerIndex server, enumConnectionState state)
        {
            if (OnQuoteConnectionStateChange != null)
                OnQuoteConnectionStateChange(server, state);
        }

        /// <summary>
        /// Sends each client its symbols' data at the market's step: the best bid and ask; a trade
        /// at the ask or the bid in turn; and three levels on each side, one for each route as
        /// market maker, a cent apart.
        /// </summary>
        internal void Publish()
        {
            List<KeyValuePair<IMbtQuotesNotify, KeyValuePair<string, int>>> subscriptions = new List<KeyValuePair<IMbtQuotesNotify, KeyValuePair<string, int>>>();
            lock (advised)
                foreach (KeyValuePair<IMbtQuotesNotify, Dictionary<string, int>> client in advised)
                    foreach (KeyValuePair<string, int> symbol in client.Value)
                        subscriptions.Add(new KeyValuePair<IMbtQuotesNotify, KeyValuePair<string, int>>(client.Key, symbol));
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<IMbtQuotesNotify, KeyValuePair<string, int>> subscription in subscriptions)
            {
                IMbtQuotesNotify notify = subscription.Key;
                string symbol = subscription.Value.Key;
                int types = subscription.Value.Value;
                int size = Market.Size(symbol);
                if ((types & Level1) != 0)
                {
                    QUOTERECORD quote = new QUOTERECORD { bstrSymbol = symbol, UTCDateTime = now, dBid = Market.Bid(symbol), lBidSize = size, dAsk = Market.Ask(symbol), lAskSize = size };
                    notify.OnQuoteData(ref quote);
                }
                if ((types & TimeAndSales) != 0)
                {
                    TSRECORD trade = new TSRECORD { bstrSymbol = symbol, UTCDateTime = now, dPrice = Market.Step() % 2 == 0 ? Market.Ask(symbol) : Market.Bid(symbol), lSize = 100 };
                    notify.OnTSData(ref trade);
                }
                if ((types & Level2) != 0)
                {
                    for (int i = 0; i < MbtRoute.All.Length; i++)
                    {
                        MbtRoute route = MbtRoute.All[i];
                        LEVEL2RECORD bid = new LEVEL2RECORD { bstrSymbol = symbol, side = enumMarketSide.enumMarketSideBid, UTCTime = now, bstrMMID = route.Route, bstrSource = route.Name, dPrice = Math.Round(Market.Bid(symbol) - i * Market.Tick, 2), lSize = size * (i + 1) };
                        notify.OnLevel2Data(ref bid);
                        LEVEL2RECORD offer = new LEVEL2RECORD { bstrSymbol = symbol, side = enumMarketSide.enumMarketSideOffer, UTCTime = now, bstrMMID = route.Route, bstrSource = route.Name, dPrice = Math.Round(Market.Ask(symbol) + i * Market.Tick, 2), lSize = size * (i + 1) };
                        notify.OnLevel2Data(ref offer);
                    }
                }
            }
        }
    }
}
