/*
 * Builds bars from a live stream of trades or quotes. OnNewTrade and OnNewQuote check Enabled and
 * Input, turn each event into a single price and size, and pass it to Update. For every enabled
 * item, Update keeps one bar under construction per instrument, bar type and bar size. It raises
 * NewBar when that bar completes: time bars when data reaches the interval end, tick bars after
 * BarSize updates, and volume bars once volume reaches BarSize. Reset discards the unfinished bars
 * and remembered quotes without emitting them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.FIXData;

namespace DrameTix.Providers
{
    public class OfflineBarFactory : IBarFactory
    {
        /// <summary>
        /// Holds the unfinished bar for one slot; TickCount is used only by tick bars, and a null
        /// Bar means the next update opens a new one.
        /// </summary>
        private class BarBucket
        {
            public Bar Bar;
            public int TickCount;

            public BarBucket()
            {
                this.Bar = null;
                this.TickCount = 0;
            }
        }

        bool enabled;
        BarFactoryInput input;
        BarFactoryItemList items;

        /// <summary>
        /// Lookup from instrument to bar type to bar size to bucket; levels are created on first
        /// use in Update.
        /// </summary>
        Dictionary<IFIXInstrument, Dictionary<BarType, SortedList<long, BarBucket>>> dict;
        /// <summary>
        /// Last seen quote per instrument, used to skip quotes whose selected side did not change.
        /// </summary>
        Dictionary<IFIXInstrument, Quote> quotes;
        
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        [DefaultValue(BarFactoryInput.Trade)]
        public BarFactoryInput Input
        {
            get { return this.input; }
            set { this.input = value; }
        }

        public BarFactoryItemList Items
        {
            get { return this.items; }
            private set { this.items = value; }
        }

        public event BarEventHandler NewBar;
        public event BarEventHandler NewBarOpen;
        public event BarSliceEventHandler NewBarSlice;

        public OfflineBarFactory()
        {
            this.Enabled = true;
            this.Input = BarFactoryInput.Trade;
            this.Items = new BarFactoryItemList();
            this.dict = new Dictionary<IFIXInstrument,Dictionary<BarType,SortedList<long,BarBucket>>>();
            this.quotes = new Dictionary<IFIXInstrument, Quote>();
        }
        
        public void OnNewTrade(IFIXInstrument instrument, Trade trade)
        {
            // Trades are used only when Input is Trade; quote-based inputs ignore them.
            if (!this.Enabled || this.Input != BarFactoryInput.Trade)
                return;

            this.Update(instrument, trade.DateTime, trade.Price, trade.Size);
        }

        public void OnNewQuote(IFIXInstrument instrument, Quote quote)
        {
            if (!this.Enabled)
                return;

            Quote prevQuote;

            // The stored Quote is created once per instrument and then overwritten field by field
            // at the end, so it always holds the previous values.
            if (!quotes.TryGetValue(instrument, out prevQuote))
            {
                prevQuote = new Quote();
                this.quotes.Add(instrument, prevQuote);
            }
            switch (this.Input)
            {
                case BarFactoryInput.Ask:
                    if (quote.Ask != prevQuote.Ask || quote.AskSize != prevQuote.AskSize)
                        this.Update(instrument, quote.DateTime, quote.Ask, quote.AskSize);
                    break;
                case BarFactoryInput.Bid:
                    if (quote.Bid != prevQuote.Bid || quote.BidSize != prevQuote.BidSize)
                        this.Update(instrument, quote.DateTime, quote.Bid, quote.BidSize);
                    break;
                case BarFactoryInput.BidAsk:
                    // BidAsk feeds ask and bid as two separate updates, so one quote can add two
                    // points, and both sizes, to the same bars.
                    if (quote.Ask != prevQuote.Ask || quote.AskSize != prevQuote.AskSize)
                        this.Update(instrument, quote.DateTime, quote.Ask, quote.AskSize);
                    if (quote.Bid != prevQuote.Bid || quote.BidSize != prevQuote.BidSize)
                        this.Update(instrument, quote.DateTime, quote.Bid, quote.BidSize);
                    break;
                case BarFactoryInput.Middle:
                    if (quote.Ask != prevQuote.Ask || quote.AskSize != prevQuote.AskSize || quote.Bid != prevQuote.Bid || quote.BidSize != prevQuote.BidSize)
                        this.Update(instrument, quote.DateTime, ((double)(quote.Ask + quote.Bid)) / 2.0, ((int)(quote.AskSize + quote.BidSize)) / 2);
                    break;
                case BarFactoryInput.Spread:
                    if (quote.Ask != prevQuote.Ask || quote.AskSize != prevQuote.AskSize || quote.Bid != prevQuote.Bid || quote.BidSize != prevQuote.BidSize)
                        this.Update(instrument, quote.DateTime, quote.Ask - quote.Bid, 0);
                    break;
            }
            // Copied for every Input, including Trade where the switch matches no case, so the
            // comparison is against the last quote seen.
            prevQuote.Ask = quote.Ask;
            prevQuote.Bid = quote.Bid;
            prevQuote.AskSize = quote.AskSize;
            prevQuote.BidSize = quote.BidSize;
        }

        /// <summary>
        /// Items and settings are kept; only open bars and remembered quotes are dropped, and no
        /// NewBar is raised for them.
        /// </summary>
        public void Reset()
        {
            this.dict.Clear();
            this.quotes.Clear();
        }

        private void Update(IFIXInstrument inst, DateTime dt, double value, int size)
        {
            foreach (BarFactoryItem item in this.Items)
            {
                if (!item.Enabled)
                    continue;

                Dictionary<BarType, SortedList<long, BarBucket>> dictInst;
                SortedList<long, BarBucket> list;
                BarBucket item2;
                DateTime beg;
                DateTime end;

                if (!this.dict.TryGetValue(inst, out dictInst))
                {
                    dictInst = new Dictionary<BarType, SortedList<long, BarBucket>>();
                    this.dict.Add(inst, dictInst);
                }

                if (!dictInst.TryGetValue(item.BarType, out list))
                {
                    list = new SortedList<long, BarBucket>();
                    dictInst.Add(item.BarType, list);
                }

                if (!list.TryGetValue(item.BarSize, out item2))
                {
                    item2 = new BarBucket();
                    list.Add(item.BarSize, item2);
                }

                switch (item.BarType)
                {
                    case BarType.Time:
                        // The first value, or one at or after EndTime, emits the previous bar and
                        // opens the interval containing dt; periods with no data produce no empty
                        // bars.
                        if (item2.Bar == null || item2.Bar.EndTime <= dt)
                        {
                            if (item2.Bar != null)
                                this.RaiseBarEvent(inst, item2.Bar);

                            this.GetTimeBarInterval(dt, item.BarSize, out beg, out end);
                            // The new bar starts with value as open, high, low and close and zero
                            // volume, so the Update below adds this value's size exactly once.
                            item2.Bar = new Bar(BarType.Time, item.BarSize, beg, end, value, value, value, value, 0, 0);
                        }
                        this.Update(item2.Bar, value, size);
                        break;
                    case BarType.Tick:
                        if (item2.Bar == null)
                            item2.Bar = new Bar(BarType.Tick, item.BarSize, dt, dt, value, value, value, value, 0, 0);
                        this.Update(item2.Bar, value, size);

                        // EndTime follows the latest update, so a tick bar spans from its first to
                        // its last tick.
                        item2.Bar.EndTime = dt;
                        item2.TickCount += 1;

                        // With BarSize 3, the third update emits the bar and clears the bucket,
                        // and the fourth opens a fresh bar.
                        if (item2.TickCount == item.BarSize)
                        {
                            this.RaiseBarEvent(inst, item2.Bar);
                            item2.Bar = null;
                            item2.TickCount = 0;
                        }
                        break;
                    case BarType.Volume:
                        if (item2.Bar == null)
                            item2.Bar = new Bar(BarType.Volume, item.BarSize, dt, dt, value, value, value, value, 0, 0);
                        this.Update(item2.Bar, value, size);

                        item2.Bar.EndTime = dt;
                        
                        // The update that crosses the threshold stays in the closing bar: with
                        // BarSize 100, sizes 60 then 50 emit a bar with volume 110.
                        if (item2.Bar.Volume >= item.BarSize)
                        {
                            this.RaiseBarEvent(inst, item2.Bar);
                            item2.Bar = null;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Folds one value into an open bar: it extends high or low, moves close, and adds size to
        /// volume.
        /// </summary>
        private void Update(Bar bar, double value, int size)
        {
            if (value > bar.High)
                bar.High = value;
            if (value < bar.Low)
                bar.Low = value;
            bar.Close = value;
            bar.Volume += size;
        }

        private Bar CreateBar(BarType type, long size, DateTime begIntvTime, DateTime endIntvTime, double value)
        {
            // Flat bar with value as open, high, low and close and zero volume, like the bars
            // Update opens inline.
            return new Bar(type, size, begIntvTime, endIntvTime, value, value, value, value, 0, 0);
        }

        private void GetTimeBarInterval(DateTime dt, long barSize, out DateTime begIntvTime, out DateTime endIntvTime)
        {
            // The cast truncates seconds before the integer division, so bars align to midnight.
            // Example: 09:31:47 with barSize 60 gives 34307 / 60 * 60 = 34260, an interval from
            // 09:31:00 to 09:32:00.
            long barIndex = (long)dt.TimeOfDay.TotalSeconds / barSize * barSize;
            begIntvTime = dt.Date.AddSeconds(barIndex);
            endIntvTime = begIntvTime.AddSeconds(barSize);
        }

        private void RaiseNewBarOpenEvent(IFIXInstrument inst, Bar bar)
        {
            if (this.NewBarOpen != null)
                this.NewBarOpen(this, new BarEventArgs(bar, inst, null));
        }

        private void RaiseBarEvent(IFIXInstrument inst, Bar bar)
        {
            // Raised only for completed bars, from Update; the args carry the bar and instrument
            // with null as the third value.
            if (this.NewBar != null)
                this.NewBar(this, new BarEventArgs(bar, inst, null));
        }

        private void RaiseBarSliceEvent(IFIXInstrument inst, long dt)
        {
            if (this.NewBarSlice != null)
                this.NewBarSlice(this, new BarSliceEventArgs(dt, null));
        }

        public override string ToString()
        {
            // Fixed display name, independent of settings.
            return "Offline Bar Factory";
        }
    }
}
