/*
 * Resolves an instrument to a TT API instrument, caching resolved ones and coalescing concurrent
 * requests so that one InstrumentLookupSubscription runs per product key. RequestInstrument maps
 * the instrument to a key with TryGetProductKey, then answers from the cache, joins a pending
 * list, or starts a new lookup. OnLookupUpdate fans each update out to that key's subscribers and,
 * on the final update, caches a successful result and disposes the lookup. Both dictionaries are
 * shared static state guarded by syncRoot.
 */
using Logging;
using LookupEvents;
using LookupSubscribers;
using LookupEventHandlers;
using ProductMapping;
using DrameTix.Instruments;
using DrameTix.TT.TT_API.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TtInstrumentLookup
{
    static class TtInstrumentLookup2
    {
        /// <summary>
        /// Successful final lookup results by key; in this class entries are only ever added, and
        /// are removed only when SetLogger clears them.
        /// </summary>
        private static Dictionary<InstrumentIdentities.InstrumentIdentity, TradingTechnologies.TTAPI.Instrument> instruments;
        /// <summary>
        /// Keys with a lookup in flight, each with every caller waiting on it; an entry lives from
        /// the first request until the final update.
        /// </summary>
        private static Dictionary<InstrumentIdentities.InstrumentIdentity, List<LookupSubscriber>> pendingLookups;
        private static object syncRoot;
        private static LogHandler logger;

        static TtInstrumentLookup2()
        {
            instruments = new Dictionary<InstrumentIdentities.InstrumentIdentity, TradingTechnologies.TTAPI.Instrument>();
            pendingLookups = new Dictionary<InstrumentIdentities.InstrumentIdentity, List<LookupSubscriber>>();
            syncRoot = new object();
        }

        /// <summary>
        /// Besides installing the logger, this drops every cached instrument and pending subscriber
        /// list. It must have run before RequestInstrument or OnLookupUpdate, since both call
        /// logger without a null check.
        /// </summary>
        public static void SetLogger(LogHandler handler)
        {
            logger = handler;
            instruments.Clear();
            pendingLookups.Clear();
        }

        public static void RequestInstrument(TradingTechnologies.TTAPI.Session session, TradingTechnologies.TTAPI.Dispatcher dispatcher, Instrument instrument, object data, LookupResultEventHandler handler)
        {
            InstrumentIdentities.InstrumentIdentity productKey;
            decimal priceMultiplier;
            string errorString;
            // A mapping failure is reported synchronously on the caller's thread as a final result
            // with a ProductMappingException and a zero multiplier, and no lookup is started.
            if (!TryGetProductKey(instrument, out productKey, out priceMultiplier, out errorString))
            {
                handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(true, null, new ProductMappingException(errorString), 0.0m, data));
                return;
            }

            TradingTechnologies.TTAPI.Instrument ttInstrument;
            TradingTechnologies.TTAPI.InstrumentLookupSubscription lookup = null;
            bool found;
            // Checking the cache, finding the pending list and adding the subscriber share one
            // lock, so two callers for the same key cannot both create a lookup.
            lock (syncRoot)
            {
                found = instruments.TryGetValue(productKey, out ttInstrument);
                if (!found)
                {
                    List<LookupSubscriber> subscribers;
                    if (!pendingLookups.TryGetValue(productKey, out subscribers))
                    {
                        // Only the first caller for a key creates the subscription; Tag carries
                        // the key so OnLookupUpdate can find the subscriber list.
                        lookup = new TradingTechnologies.TTAPI.InstrumentLookupSubscription(session, dispatcher, new TradingTechnologies.TTAPI.ProductKey(productKey.GetMarket(), productKey.GetProductType(), productKey.GetProduct()), productKey.GetSeries());
                        lookup.Tag = productKey;
                        lookup.Update += new EventHandler<TradingTechnologies.TTAPI.InstrumentLookupSubscriptionEventArgs>(OnLookupUpdate);
                        subscribers = new List<LookupSubscriber>();
                        pendingLookups.Add(productKey, subscribers);
                    }
                    // Each subscriber keeps its own multiplier and data, so callers sharing one
                    // lookup can still receive different multipliers.
                    subscribers.Add(new LookupSubscriber(handler, priceMultiplier, data));
                }
            }

            if (found)
            {
                // Unlike the mapping-failure path, cache hits are delivered later through the
                // dispatcher rather than inline.
                dispatcher.BeginInvoke(new Action(() => handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(true, ttInstrument, null, priceMultiplier, data))));
                return;
            }

            logger(LogType.Info, StringTable.StringTable.GetString(914), new object[] { new LogWrapper(productKey) });
            // Start runs outside the lock and only for the caller that created the lookup; by then
            // this caller is already in the pending list.
            if (lookup != null)
            {
                lookup.Start();
            }
        }

        private static void OnLookupUpdate(object sender, TradingTechnologies.TTAPI.InstrumentLookupSubscriptionEventArgs e)
        {
            logger(LogType.Info, StringTable.StringTable.GetString(988), new object[] { e.IsFinal, new LogWrapper(e.Error), new LogWrapper(e.Instrument) });
            TradingTechnologies.TTAPI.InstrumentLookupSubscription lookup = (TradingTechnologies.TTAPI.InstrumentLookupSubscription)sender;
            InstrumentIdentities.InstrumentIdentity productKey = (InstrumentIdentities.InstrumentIdentity)lookup.Tag;
            LookupSubscriber[] subscribers = null;
            List<LookupSubscriber> pending;
            // The subscriber list is copied under the lock and handlers run after it is released,
            // so no handler runs while syncRoot is held and later joiners cannot change the array
            // being iterated.
            lock (syncRoot)
            {
                if (pendingLookups.TryGetValue(productKey, out pending))
                {
                    subscribers = pending.ToArray();
                    // Non-final updates notify current subscribers and keep the entry; the final
                    // one removes it, so a later request for a failed key starts a fresh lookup
                    // while a successful key is served from the cache.
                    if (e.IsFinal)
                    {
                        pendingLookups.Remove(productKey);
                        if (e.Error == null && e.Instrument != null)
                        {
                            instruments.Add(productKey, e.Instrument);
                        }
                    }
                }
            }

            // If the key was cleared by SetLogger, subscribers stays null and nobody is notified.
            foreach (LookupSubscriber subscriber in subscribers ?? new LookupSubscriber[0])
            {
                subscriber.Handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(e.IsFinal, e.Instrument, e.Error, subscriber.PriceMultiplier, subscriber.Data));
            }

            // The subscription is disposed only after the final update has been handed to every
            // subscriber.
            if (e.IsFinal)
            {
                lookup.Dispose();
            }
        }

        /// <summary>
        /// Builds the key from the exchange, the mapped security type and a '|'-separated symbol of
        /// product, optional series and optional price multiplier. Example: symbol "ABC| Z5 |0.01"
        /// gives product ABC, series Z5 and multiplier 0.01, while symbol "ABC" gives product ABC,
        /// a series from MaturityDate and multiplier 1.0.
        /// </summary>
        private static bool TryGetProductKey(Instrument instrument, out InstrumentIdentities.InstrumentIdentity ttProductKey, out Decimal priceMultiplier, out string errorString)
        {
            ttProductKey = new InstrumentIdentities.InstrumentIdentity();
            priceMultiplier = 1.0m;
            errorString = null;
            ttProductKey.SetMarket(instrument.GetSecurityExchange(StringTable.StringTable.GetString(1116)));
            if (string.IsNullOrEmpty(ttProductKey.GetMarket()))
            {
                errorString = string.Format(StringTable.StringTable.GetString(1132), instrument.Symbol);
                return false;
            }

            // A security type with no product type mapping fails the whole key.
            TradingTechnologies.TTAPI.ProductType? productType = Mappings.TypeMappings.ProductTypeCodes.FromCode(instrument.SecurityType);
            if (productType.HasValue)
            {
                ttProductKey.SetProductType(productType.Value.Name);
            }
            else
            {
                errorString = string.Format(StringTable.StringTable.GetString(1190), instrument.SecurityType);
                return false;
            }

            string symbol = instrument.GetSymbol(StringTable.StringTable.GetString(1116));
            string[] parts = symbol.Split(new char[] { '|' });
            // Split always returns at least one part, so a symbol with a blank first part, such as
            // "|Z5", falls back to the whole untrimmed symbol as the product.
            if (parts.Length > 0 && !string.IsNullOrWhiteSpace(parts[0]))
            {
                ttProductKey.SetProduct(parts[0].Trim());
            }
            else
            {
                ttProductKey.SetProduct(symbol);
            }

            if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
            {
                ttProductKey.SetSeries(parts[1].Trim());
            }
            else
            {
                // Without an explicit series, the maturity date is formatted with a string-table
                // format under the invariant culture, so the series does not vary with the
                // machine's locale.
                ttProductKey.SetSeries(instrument.MaturityDate.ToString(StringTable.StringTable.GetString(1266), CultureInfo.InvariantCulture));
            }

            decimal multiplier;
            // A missing or unparsable third part leaves the multiplier at 1.0 instead of failing.
            if (parts.Length > 2 && decimal.TryParse(parts[2].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out multiplier))
            {
                priceMultiplier = multiplier;
            }

            ttProductKey.UpdateKey();
            return true;
        }
    }
}
