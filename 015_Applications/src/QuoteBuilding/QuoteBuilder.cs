/*
 * Collects market data entries through AddEntry and then turns them, in the order added, into data
 * objects. ToDataObjects updates one Quote that is kept between calls and returns a new Quote
 * built from it whenever bid, ask and both sizes are all nonzero. Entries that cannot be applied
 * become text messages taken from the resource table.
 */
using System.Collections.Generic;
using System.Linq;

using QuickFix;

using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using Messages;

using StringTable;
using MarketDataEntries;

namespace QuoteBuilding
{
    internal class QuoteBuilder
    {
        /// <summary>
        /// Not reset by ClearEntries, so a bid from one batch can pair with an ask from a later
        /// batch.
        /// </summary>
        private Quote quote;
        private List<MarketDataEntry> entries;

        public QuoteBuilder()
        {
            this.quote = new Quote();
            this.entries = new List<MarketDataEntry>();
        }

        public void ClearEntries()
        {
            this.entries.Clear();
        }

        public void AddEntry(char updateAction, char? mdEntryType, string symbol, double? mdEntryPx, int? mdEntrySize)
        {
            entries.Add(new MarketDataEntry(updateAction, mdEntryType, symbol, mdEntryPx, mdEntrySize));
        }

        public IDataObject[] ToDataObjects()
        {
            List<IDataObject> list = new List<IDataObject>();
            double price;
            int size;
            foreach (MarketDataEntry item in this.entries)
            {
                char updateType = item.UpdateAction();
                // Only update action '0' changes the quote; an entry with any other action becomes
                // a message.
                if (updateType == '0')
                {
                    // Entries with action '0' need a price, a size and a type, because .Value
                    // throws InvalidOperationException when the nullable is empty.
                    price = item.EntryPx().Value;
                    size = item.EntrySize().Value;
                    switch (item.EntryType().Value)
                    {
                        case '0':
                            quote.Bid = price;
                            quote.BidSize = size;
                            break;
                        case '1':
                            quote.Ask = price;
                            quote.AskSize = size;
                            break;
                        default:
                            // An unknown entry type leaves the quote as it was, but the check
                            // below still runs and can emit a quote.
                            list.Add(new MessageDataObject(string.Format(ResourceStrings.GetString(182), item.EntryType().Value)));
                            break;
                    }
                    // For example, bid 10 for 5 and then ask 11 for 3 gives one quote at the ask,
                    // and each later new entry then gives another.
                    if (quote.Bid != 0.0 && quote.BidSize != 0 && quote.Ask != 0.0 && quote.AskSize != 0)
                    {
                        list.Add(new Quote(quote));
                    }
                }
                else
                {
                    list.Add(new MessageDataObject(string.Format(ResourceStrings.GetString(244), item.UpdateAction())));
                }
            }
            return list.ToArray();
        }
    }
}
