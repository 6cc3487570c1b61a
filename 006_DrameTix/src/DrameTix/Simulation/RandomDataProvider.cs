/*
 * Simulates a market data feed by producing random trades and quotes. Subscribe and unsubscribe
 * requests arrive through OnSend and are kept as per-instrument trade and quote flags in the
 * records dictionary, which is read and changed only under a lock on itself. OnConnect queues a
 * thread-pool worker, Run. On each pass Run copies the flags, emits a random trade and/or quote
 * for every subscribed instrument through OnNewTrade and OnNewQuote, then sleeps for Delay
 * milliseconds. The generation counter and the status flag together stop a worker once the
 * provider disconnects or a later connect starts a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using DrameTix;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.Providers.Records;

namespace DrameTix.Simulation
{
    public class RandomDataProvider : Provider, IMarketDataProvider
    {
        /// <summary>
        /// Shared by all instances: each constructor takes the current value and then increments
        /// it, so the first instance gets 220 and the next 221; as a byte it wraps to 0 after 255.
        /// </summary>
        private static byte PROVIDER_ID = 220;
        private string name;
        private byte id;
        /// <summary>
        /// Set true by OnConnect and false by OnDisconnect; Run keeps looping only while it is
        /// true.
        /// </summary>
        private volatile bool status;
        /// <summary>
        /// Raised on every connect. A worker runs only while it matches the value it started with.
        /// </summary>
        private volatile int generation;
        /// <summary>
        /// Created by OnInitMarketDataProvider, so it is null until then; the dictionary itself is
        /// the lock object for every access.
        /// </summary>
        private Dictionary<DrameTix.FIX.IFIXInstrument, MarketDataRecord> records;
        private int delay;
        private bool randomizeInstruments;
        private int decimalDigits;
        private Range<double> priceRange;
        private Range<int> sizeRange;

        /// <summary>
        /// Builds new records that carry only the instrument and the two flags, copied under the
        /// lock, so callers can iterate without holding it and do not see later flag changes.
        /// </summary>
        internal MarketDataRecord[] GetRecordsSnapshot()
        {
            List<MarketDataRecord> list = new List<MarketDataRecord>();
            lock (records)
            {
                foreach (MarketDataRecord item in records.Values)
                {
                    MarketDataRecord record = new MarketDataRecord(item.Instrument);
                    record.Trades = item.Trades;
                    record.Quotes = item.Quotes;
                    list.Add(record);
                }
            }
            return list.ToArray();
        }

        public override byte Id
        {
            get { return id; }
        }

        public override string Name
        {
            get { return name; }
        }

        public override string Title
        {
            get { return Name; }
        }

        public override string URL
        {
            get { return "http://www.drametix.com/index.php?option=com_content&task=view&id=40"; }
        }

        public override Version Version
        {
            get { return GetFullVersion(1, 0); }
        }

        public RandomDataProvider()
        {
            // Registering with ProviderManager in the constructor makes every new instance visible
            // to the manager immediately.
            this.id = (byte)RandomDataProvider.PROVIDER_ID++;
            this.name = string.Format("RandomDataProvider #{0}", this.id);

            ProviderManager.Add(this);
        }

        protected override void OnInitSettings()
        {
            Delay = 1000;
            RandomizeInstruments = false;
            DecimalDigits = 2;
            PriceRange = new Range<double>(10.0, 20.0);
            SizeRange = new Range<int>(1, 100);

            status = false;
        }

        protected override void OnInitMarketDataProvider()
        {
            records = new Dictionary<DrameTix.FIX.IFIXInstrument, MarketDataRecord>();
        }

        [Category("Settings"), DefaultValue(1000)]
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        [Category("Settings"), DefaultValue(false)]
        public bool RandomizeInstruments
        {
            get { return randomizeInstruments; }
            set { randomizeInstruments = value; }
        }

        [Category("Settings"), DefaultValue(2)]
        public int DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; }
        }

        [Category("Settings")]
        public Range<double> PriceRange
        {
            get { return priceRange; }
            private set { priceRange = value; }
        }

        [Category("Settings")]
        public Range<int> SizeRange
        {
            get { return sizeRange; }
            private set { sizeRange = value; }
        }

        /// <summary>
        /// Text form such as "10,20"; the setter changes the existing Range object in place, and
        /// malformed text leaves its values as SetFromString handles them.
        /// </summary>
        [Browsable(false)]
        public string PriceRangeStr
        {
            get { return PriceRange.ToString(); }
            set { PriceRange.SetFromString(value); }
        }

        [Browsable(false)]
        public string SizeRangeStr
        {
            get { return SizeRange.ToString(); }
            set { SizeRange.SetFromString(value); }
        }

        /// <summary>
        /// Always returns null; the Editor attribute attaches the records editor to this property
        /// in a property grid.
        /// </summary>
        [Category("Data"), Editor(typeof(RandomDataProviderDesign.RecordsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object Data
        {
            get { return null; }
        }

        /// <summary>
        /// Generation is raised before status is set and before the worker is queued, so any older
        /// worker still looping sees a mismatch and exits; WaitOne blocks until the new worker has
        /// read the generation, and only then is the status set to Connected.
        /// </summary>
        protected override void OnConnect()
        {
            if (Status == ProviderStatus.Disconnected)
            {
                SetStatus(ProviderStatus.Connecting);
                generation++;
                status = true;
                ManualResetEvent connectedEvent = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(new WaitCallback(Run), connectedEvent);
                connectedEvent.WaitOne();
                SetStatus(ProviderStatus.Connected);
            }
        }

        /// <summary>
        /// Clearing records means a later reconnect starts with no subscriptions; setting status to
        /// false ends the worker's loop when its current pass and sleep finish.
        /// </summary>
        protected override void OnDisconnect()
        {
            if (Status == ProviderStatus.Connected)
            {
                SetStatus(ProviderStatus.Disconnecting);
                lock (records)
                {
                    records.Clear();
                }
                status = false;
                SetStatus(ProviderStatus.Disconnected);
            }
        }

        [Browsable(true)]
        public override IBarFactory BarFactory
        {
            get { return base.BarFactory; }
            set { base.BarFactory = value; }
        }

        /// <summary>
        /// FIX entry types map as follows: '2' (trade) sets trades, while '0' and '1' (bid and
        /// offer) set quotes only when MarketDepth is 1, that is, top of book.
        /// </summary>
        protected override void OnSend(DrameTix.FIX.FIXMarketDataRequest request)
        {
            // Only the first symbol of the request is looked at.
            Instrument instrument = InstrumentManager.Instruments[request.GetRelatedSymGroup(0).Symbol];
            bool trades = false;
            bool quotes = false;
            for (int i = 0; i < request.NoMDEntryTypes; i++)
            switch (request.GetMDEntryTypesGroup(i).MDEntryType)
            {
                case '2':
                    trades = true;
                    break;
                case '0':
                case '1':
                    if (request.MarketDepth == 1)
                        quotes = true;
                    break;
            }
            switch (request.SubscriptionRequestType)
            {
                // Subscription request type '1' subscribes: a record is created when absent, and
                // flags are only ever switched on, so a quote-only request leaves an earlier trade
                // subscription active.
                case '1':
                    lock (records)
                    {
                        MarketDataRecord record;
                        if (!this.records.TryGetValue(instrument, out record))
                        {
                            record = new MarketDataRecord(instrument);
                            this.records.Add(instrument, record);
                        }
                        if (trades)
                            record.Trades = true;
                        if (quotes)
                            record.Quotes = true;
                    }
                    break;
                // Type '2' unsubscribes: only the requested flags are cleared, the entry is
                // removed once neither flag is left, and an instrument with no record is ignored.
                case '2':
                    lock (records)
                    {
                        MarketDataRecord record2;
                        if (this.records.TryGetValue(instrument, out record2))
                        {
                            if (trades)
                                record2.Trades = false;
                            if (quotes)
                                record2.Quotes = false;
                            if (!record2.Trades && !record2.Quotes)
                                this.records.Remove(instrument);
                        }
                    }
                    break;
            }
        }

        private void Run(object arg)
        {
            // The generation is captured before the event is set, so OnConnect cannot return
            // before this worker knows which connect it belongs to.
            int runGeneration = generation;
            ((ManualResetEvent)arg).Set();
            while (status && runGeneration == generation)
            {
                // Same copy as GetRecordsSnapshot, taken fresh each pass so that subscriptions
                // added or removed by OnSend take effect on the next pass.
                List<MarketDataRecord> list = new List<MarketDataRecord>();
                lock (records)
                {
                    foreach (MarketDataRecord item in records.Values)
                    {
                        MarketDataRecord record = new MarketDataRecord(item.Instrument);
                        record.Trades = item.Trades;
                        record.Quotes = item.Quotes;
                        list.Add(record);
                    }
                }
                Random random = new Random();
                // The ranges are read once per pass; changes made through the Str setters apply
                // from the next pass onward.
                double num = this.PriceRange.Min;
                double num2 = this.PriceRange.Max;
                int minSize = this.SizeRange.Min;
                int maxSize = this.SizeRange.Max;
                while (list.Count > 0)
                {
                    // Each record is removed once picked, so every subscribed instrument fires
                    // once per pass; without randomizing, the dictionary's enumeration order is
                    // kept, and with it the order is a random permutation.
                    int index = this.RandomizeInstruments ? random.Next(0, list.Count) : 0;
                    MarketDataRecord record = list[index];
                    list.RemoveAt(index);
                    if (record.Trades)
                    {
                        // Uniform in [Min, Max) and then rounded; for example, NextDouble 0.4567
                        // with range 10 to 20 gives 14.567, which becomes 14.57 at two digits.
                        double num3 = Math.Round(random.NextDouble() * (num2 - num) + num, this.DecimalDigits);
                        // Random.Next excludes its upper bound, so the default 1 to 100 range
                        // yields sizes 1 to 99.
                        Trade t = new Trade(Clock.Now, num3, random.Next(minSize, maxSize));
                        this.OnNewTrade(record.Instrument, t);
                    }
                    if (record.Quotes)
                    {
                        double num5 = Math.Round(random.NextDouble() * (num2 - num) + num, this.DecimalDigits);
                        // The ask is the bid plus a rounded fraction between 0 and 1, so it is
                        // never below the bid and can exceed PriceRange.Max by up to 1; for
                        // example, 14.57 + 0.31 gives 14.88.
                        double num6 = num5 + Math.Round(random.NextDouble(), this.DecimalDigits);
                        Quote q = new Quote(Clock.Now, num5, random.Next(minSize, maxSize), num6, random.Next(minSize, maxSize));
                        this.OnNewQuote(record.Instrument, q);
                    }
                }
                // Delay is read on every pass, so a new value applies after the current sleep.
                Thread.Sleep(Delay);
            }
        }

        /// <summary>
        /// This and the following explicit interface members forward directly to the base
        /// Provider's property and events.
        /// </summary>
        IMarketDataFilter IMarketDataProvider.MarketDataFilter
        {
            get { return base.MarketDataFilter; }
            set { base.MarketDataFilter = value; }
        }

        event MarketDataRequestRejectEventHandler IMarketDataProvider.MarketDataRequestReject
        {
            add { base.MarketDataRequestReject += value; }
            remove { base.MarketDataRequestReject -= value; }
        }

        event MarketDataSnapshotEventHandler IMarketDataProvider.MarketDataSnapshot
        {
            add { base.MarketDataSnapshot += value; }
            remove { base.MarketDataSnapshot -= value; }
        }

        event MarketDataEventHandler IMarketDataProvider.NewMarketData
        {
            add { base.NewMarketData += value; }
            remove { base.NewMarketData -= value; }
        }

        event QuoteEventHandler IMarketDataProvider.NewQuote
        {
            add { base.NewQuote += value; }
            remove { base.NewQuote -= value; }
        }

        event TradeEventHandler IMarketDataProvider.NewTrade
        {
            add { base.NewTrade += value; }
            remove { base.NewTrade -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewBar
        {
            add { base.NewBar += value; }
            remove { base.NewBar -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewBarOpen
        {
            add { base.NewBarOpen += value; }
            remove { base.NewBarOpen -= value; }
        }

        event BarSliceEventHandler IMarketDataProvider.NewBarSlice
        {
            add { base.NewBarSlice += value; }
            remove { base.NewBarSlice -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewMarketBar
        {
            add { base.NewMarketBar += value; }
            remove { base.NewMarketBar -= value; }
        }

        event MarketDepthEventHandler IMarketDataProvider.NewMarketDepth
        {
            add { base.NewMarketDepth += value; }
            remove { base.NewMarketDepth -= value; }
        }

        event FundamentalEventHandler IMarketDataProvider.NewFundamental
        {
            add { base.NewFundamental += value; }
            remove { base.NewFundamental -= value; }
        }

        event CorporateActionEventHandler IMarketDataProvider.NewCorporateAction
        {
            add { base.NewCorporateAction += value; }
            remove { base.NewCorporateAction -= value; }
        }
    }
}
