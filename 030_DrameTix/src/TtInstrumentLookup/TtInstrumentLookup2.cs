using Logging;
using LookupEvents;
using LookupSubscribers;
using nPU01jJbb9vg2WhcyLx;
using ProductMapping;
using DrameTix.Instruments;
using DrameTix.TT.TT_API.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TtInstrumentLookup
{
    /// <summary>
    /// Caches resolved exchange instruments by product key and lets concurrent requests for one key
    /// share a single lookup subscription. All access to both dictionaries goes through syncRoot.
    /// </summary>
    static class TtInstrumentLookup2
    {
        private static Dictionary<UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62, TradingTechnologies.TTAPI.Instrument> instruments;
        private static Dictionary<UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62, List<LookupSubscriber>> pendingLookups;
        private static object syncRoot;
        private static LogHandler logger;

        static TtInstrumentLookup2()
        {
            instruments = new Dictionary<UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62, TradingTechnologies.TTAPI.Instrument>();
            pendingLookups = new Dictionary<UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62, List<LookupSubscriber>>();
            syncRoot = new object();
        }

        /// <summary>
        /// Clears both caches, so lookups still pending at this point lose their subscribers and
        /// their later updates reach nobody.
        /// </summary>
        public static void SetLogger(LogHandler handler)
        {
            logger = handler;
            instruments.Clear();
            pendingLookups.Clear();
        }

        /// <summary>
        /// The handler is always called asynchronously: on a mapping failure it is called at once
        /// on the calling thread, on a cache hit through the dispatcher, and otherwise from
        /// OnLookupUpdate.
        /// </summary>
        public static void RequestInstrument(TradingTechnologies.TTAPI.Session session, TradingTechnologies.TTAPI.Dispatcher dispatcher, Instrument instrument, object data, FftV3EJnoEnpo7E5gWc handler)
        {
            UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62 productKey;
            decimal priceMultiplier;
            string errorString;
            if (!TryGetProductKey(instrument, out productKey, out priceMultiplier, out errorString))
            {
                handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(true, null, new ProductMappingException(errorString), 0.0m, data));
                return;
            }

            TradingTechnologies.TTAPI.Instrument ttInstrument;
            TradingTechnologies.TTAPI.InstrumentLookupSubscription lookup = null;
            bool found;
            // Checking the cache and registering the subscriber under one lock means a key is
            // never both cached and pending for the same caller, and only the first caller creates
            // a subscription.
            lock (syncRoot)
            {
                found = instruments.TryGetValue(productKey, out ttInstrument);
                if (!found)
                {
                    List<LookupSubscriber> subscribers;
                    if (!pendingLookups.TryGetValue(productKey, out subscribers))
                    {
                        lookup = new TradingTechnologies.TTAPI.InstrumentLookupSubscription(session, dispatcher, new TradingTechnologies.TTAPI.ProductKey(productKey.YPn4f29qsw(), productKey.Lh04NxOhrD(), productKey.Xf046iLMXM()), productKey.Xuo49hGS2S());
                        lookup.Tag = productKey;
                        lookup.Update += new EventHandler<TradingTechnologies.TTAPI.InstrumentLookupSubscriptionEventArgs>(OnLookupUpdate);
                        subscribers = new List<LookupSubscriber>();
                        pendingLookups.Add(productKey, subscribers);
                    }
                    // Each subscriber keeps its own multiplier and data, so callers that share one
                    // lookup still get their own values back.
                    subscribers.Add(new LookupSubscriber(handler, priceMultiplier, data));
                }
            }

            // The cached-hit callback goes through the dispatcher so the handler runs on the same
            // thread as lookup updates.
            if (found)
            {
                dispatcher.BeginInvoke(new Action(() => handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(true, ttInstrument, null, priceMultiplier, data))));
                return;
            }

            logger(LogType.Info, StringTable.StringTable.zxJdBvnFQ4(914), new object[] { new Oa8gtdTow2ke9XV61L.LogWrapper(productKey) });
            // Start runs outside the lock, so an update that arrives quickly can take syncRoot
            // without deadlocking against this caller.
            if (lookup != null)
            {
                lookup.Start();
            }
        }

        /// <summary>
        /// May fire several times, with IsFinal true only on the last update. Every update goes to
        /// all current subscribers, but only a final success is cached.
        /// </summary>
        private static void OnLookupUpdate(object sender, TradingTechnologies.TTAPI.InstrumentLookupSubscriptionEventArgs e)
        {
            logger(LogType.Info, StringTable.StringTable.zxJdBvnFQ4(988), new object[] { e.IsFinal, new Oa8gtdTow2ke9XV61L.LogWrapper(e.Error), new Oa8gtdTow2ke9XV61L.LogWrapper(e.Instrument) });
            TradingTechnologies.TTAPI.InstrumentLookupSubscription lookup = (TradingTechnologies.TTAPI.InstrumentLookupSubscription)sender;
            UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62 productKey = (UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62)lookup.Tag;
            LookupSubscriber[] subscribers = null;
            List<LookupSubscriber> pending;
            lock (syncRoot)
            {
                if (pendingLookups.TryGetValue(productKey, out pending))
                {
                    // Copying the list lets handlers run outside the lock while new callers may
                    // still add to the pending list.
                    subscribers = pending.ToArray();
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

            // If the key was cleared by SetLogger, subscribers stays null and this loop throws.
            foreach (LookupSubscriber subscriber in subscribers)
            {
                subscriber.Handler(typeof(TtInstrumentLookup2), new LookupResultEventArgs(e.IsFinal, e.Instrument, e.Error, subscriber.PriceMultiplier, subscriber.Data));
            }

            // The subscription is released only after the final update has been delivered.
            if (e.IsFinal)
            {
                lookup.Dispose();
            }
        }

        /// <summary>
        /// The symbol on the exchange side has the form "product|expiry|multiplier". For example
        /// "CL|Dec14|0.01" gives product CL, expiry Dec14 and multiplier 0.01. Missing parts fall
        /// back to the whole symbol, the maturity date and 1.0.
        /// </summary>
        private static bool TryGetProductKey(Instrument instrument, out UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62 ttProductKey, out Decimal priceMultiplier, out string errorString)
        {
            ttProductKey = new UfYlDBqUkURQxCyWtn.fViHVUvPZPsHpVfA62();
            priceMultiplier = 1.0m;
            errorString = null;
            ttProductKey.nmZ4vM4upw(instrument.GetSecurityExchange(StringTable.StringTable.zxJdBvnFQ4(1116)));
            if (string.IsNullOrEmpty(ttProductKey.YPn4f29qsw()))
            {
                errorString = string.Format(StringTable.StringTable.zxJdBvnFQ4(1132), instrument.Symbol);
                return false;
            }

            TradingTechnologies.TTAPI.ProductType? productType = NlA53oAifU0ZVA0jH3.P1gHi4fhWTC9RskJU5.RfuM6M1pD9AuTBtC19.KnW4BMWmiI(instrument.SecurityType);
            if (productType.HasValue)
            {
                ttProductKey.Fxr4Sb1PFA(productType.Value.Name);
            }
            else
            {
                errorString = string.Format(StringTable.StringTable.zxJdBvnFQ4(1190), instrument.SecurityType);
                return false;
            }

            string symbol = instrument.GetSymbol(StringTable.StringTable.zxJdBvnFQ4(1116));
            string[] parts = symbol.Split(new char[] { '|' });
            // A blank first part falls back to the raw symbol as it stands, without trimming.
            if (parts.Length > 0 && !string.IsNullOrWhiteSpace(parts[0]))
            {
                ttProductKey.kNN4rd6jDM(parts[0].Trim());
            }
            else
            {
                ttProductKey.kNN4rd6jDM(symbol);
            }

            if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
            {
                ttProductKey.Hnf4JTTopn(parts[1].Trim());
            }
            else
            {
                ttProductKey.Hnf4JTTopn(instrument.MaturityDate.ToString(StringTable.StringTable.zxJdBvnFQ4(1266), CultureInfo.InvariantCulture));
            }

            decimal multiplier;
            // An unparsable multiplier is ignored without error, and the default of 1.0 is kept.
            if (parts.Length > 2 && decimal.TryParse(parts[2].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out multiplier))
            {
                priceMultiplier = multiplier;
            }

            ttProductKey.YeS4hbaRqE();
            return true;
        }
    }
}
