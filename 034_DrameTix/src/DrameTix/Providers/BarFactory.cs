/*
 * Builds open, high, low, close bars from trades or quotes for each instrument and each configured
 * item, raising NewBarOpen when a bar starts and NewBar when it completes. OnNewTrade and
 * OnNewQuote choose a price and size according to Input and pass them to Process. Process updates
 * the open bars under a lock and records push and pop notifications, which it raises only after
 * the lock is released. Tick, volume and range bars close inside Process, but time bars close only
 * when a clock reminder calls OnReminder at each bar's begin time plus its size in seconds.
 * OnReminder also raises NewBarSlice once for each size it closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;

namespace DrameTix.Providers
{
    public partial class BarFactory : IBarFactory
    {
        /// <summary>
        /// A bar event recorded inside Process's lock and raised after it, so event handlers never
        /// run while the factory lock is held.
        /// </summary>
        private class BarNotification
        {
            public BarFactory.PushPop kind;

            public Bar bar;

            public BarNotification(BarFactory.PushPop kind, Bar bar)
            {
                this.kind = kind;
                this.bar = bar;
            }
        }

        /// <summary>
        /// Pairs an open tick bar with the number of ticks merged into it; count starts at 1
        /// because the tick that opens the bar counts.
        /// </summary>
        private class BarState
        {
            public Bar bar;

            public long count = 1L;
        }

        /// <summary>
        /// Last price and size passed on for an instrument under the Bid, Ask or Spread inputs, so
        /// repeated identical quotes are not fed into bars again.
        /// </summary>
        private class PriceState
        {
            public double lastPrice;

            public int lastSize;
        }

        /// <summary>
        /// Configured bar definitions; the constructor seeds one default item, a 60-second time
        /// bar.
        /// </summary>
        private BarFactoryItemList items;

        /// <summary>
        /// Open bars keyed instrument, then BarType, then bar size in a SortedList; values are Bar,
        /// except tick bars, which are stored as BarState. Empty inner tables are removed after
        /// each update.
        /// </summary>
        private Hashtable instr_bartypesize_list;

        /// <summary>
        /// End times that already have a clock reminder, keyed by DateTime with null values; it is
        /// read and written outside the lock in Process and in OnReminder.
        /// </summary>
        private Hashtable reminders;

        private bool enabled;

        private BarFactoryInput input;

        /// <summary>
        /// PriceState per instrument, used only by OnNewQuote.
        /// </summary>
        private Hashtable instrDatas;

        public event BarEventHandler NewBar;

        public event BarEventHandler NewBarOpen;

        public event BarSliceEventHandler NewBarSlice;

        public BarFactory(bool enabled)
        {
            this.enabled = enabled;
            this.input = BarFactoryInput.Trade;
            this.instrDatas = new Hashtable();
            this.items = new BarFactoryItemList();
            this.items.Add(new BarFactoryItem());
            this.instr_bartypesize_list = new Hashtable();
            this.reminders = Hashtable.Synchronized(new Hashtable());
        }

        public BarFactory() : this(true)
        {
        }

        [Category("Status")]
        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        [DefaultValue(BarFactoryInput.Trade)]
        public BarFactoryInput Input
        {
            get
            {
                return this.input;
            }
            set
            {
                this.input = value;
            }
        }

        [Category("Items")]
        public BarFactoryItemList Items
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// The bar time comes from Clock.Now, not from the trade; trades are ignored unless Input
        /// is Trade.
        /// </summary>
        public void OnNewTrade(IFIXInstrument instrument, Trade trade)
        {
            if (!this.enabled)
            {
                return;
            }
            if (this.input == BarFactoryInput.Trade)
            {
                this.Process(instrument, Clock.Now, trade.Price, trade.Size);
            }
        }

        /// <summary>
        /// Only the Bid, Ask and Spread inputs pass through the duplicate filter below; BidAsk and
        /// Middle call Process directly on every quote.
        /// </summary>
        public void OnNewQuote(IFIXInstrument instrument, Quote quote)
        {
            if (!this.enabled)
            {
                return;
            }
            double num;
            int num2;
            switch (this.input)
            {
                case BarFactoryInput.Bid:
                    num = quote.Bid;
                    num2 = quote.BidSize;
                    break;
                case BarFactoryInput.Ask:
                    num = quote.Ask;
                    num2 = quote.AskSize;
                    break;
                // Each quote becomes two separate ticks, bid first and then ask, so one quote adds
                // two ticks to tick bars and both sizes to volume.
                case BarFactoryInput.BidAsk:
                    this.Process(instrument, Clock.Now, quote.Bid, quote.BidSize);
                    this.Process(instrument, Clock.Now, quote.Ask, quote.AskSize);
                    return;
                case BarFactoryInput.Middle:
                    // Sizes are averaged with integer division, e.g. ask size 3 and bid size 4
                    // give 3.
                    this.Process(instrument, Clock.Now, (quote.Ask + quote.Bid) / 2.0, (quote.AskSize + quote.BidSize) / 2);
                    return;
                case BarFactoryInput.Spread:
                    num = quote.Ask - quote.Bid;
                    // Spread ticks carry zero size, so spread bars accumulate no volume.
                    num2 = 0;
                    break;
                default:
                    return;
            }
            BarFactory.PriceState priceState = this.instrDatas[instrument] as BarFactory.PriceState;
            // A fresh PriceState holds price 0 and size 0, so a first quote with exactly those
            // values is skipped.
            if (priceState == null)
            {
                priceState = new BarFactory.PriceState();
                this.instrDatas.Add(instrument, priceState);
            }
            if (num != priceState.lastPrice || num2 != priceState.lastSize)
            {
                this.Process(instrument, Clock.Now, num, num2);
                priceState.lastPrice = num;
                priceState.lastSize = num2;
            }
        }

        /// <summary>
        /// Clears open bars, known reminder times and last quotes; bars open at that moment are
        /// dropped without a NewBar event.
        /// </summary>
        public void Reset()
        {
            this.instr_bartypesize_list.Clear();
            this.reminders.Clear();
            this.instrDatas.Clear();
        }

        /// <summary>
        /// Runs every enabled item against one tick. Bar changes happen under the lock and are
        /// queued as notifications in order, then raised after the lock is released.
        /// </summary>
        private void Process(IFIXInstrument instrument, DateTime now, double price, int size)
        {
            List<BarFactory.BarNotification> list = new List<BarFactory.BarNotification>();
            lock (this)
            {
                foreach (BarFactoryItem barFactoryItem in this.items)
                {
                    if (barFactoryItem.Enabled)
                    {
                        Hashtable hashtable = this.instr_bartypesize_list[instrument] as Hashtable;
                        if (hashtable == null)
                        {
                            hashtable = new Hashtable();
                            this.instr_bartypesize_list.Add(instrument, hashtable);
                        }
                        SortedList sortedList = hashtable[barFactoryItem.BarType] as SortedList;
                        if (sortedList == null)
                        {
                            sortedList = new SortedList();
                            hashtable.Add(barFactoryItem.BarType, sortedList);
                        }
                        // Each case either creates a bar, which queues Push, or merges the tick
                        // into the open bar; the tick, volume and range cases also queue Pop when
                        // the bar completes.
                        switch (barFactoryItem.BarType)
                        {
                            // Time bars are never closed here. They stay in the table until
                            // OnReminder finds one whose begin time plus size equals the reminder
                            // time.
                            case BarType.Time:
                                {
                                    Bar bar = sortedList[barFactoryItem.BarSize] as Bar;
                                    if (bar == null)
                                    {
                                        DateTime date = BarFactory.Normalize(now, barFactoryItem.BarSize);
                                        // BeginTime and EndTime are both set to the floored slot
                                        // start, not to the tick time.
                                        bar = new Bar(BarType.Time, barFactoryItem.BarSize, date, date, price, price, price, price, (long)size, 0L);
                                        sortedList.Add(barFactoryItem.BarSize, bar);
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Push, bar));
                                    }
                                    else
                                    {
                                        bar.EndTime = now;
                                        bar.High = ((price > bar.High) ? price : bar.High);
                                        bar.Low = ((price < bar.Low) ? price : bar.Low);
                                        bar.Close = price;
                                        bar.Volume += (long)size;
                                    }
                                    break;
                                }
                            case BarType.Tick:
                                {
                                    BarFactory.BarState barState = sortedList[barFactoryItem.BarSize] as BarFactory.BarState;
                                    if (barState == null)
                                    {
                                        barState = new BarFactory.BarState();
                                        barState.bar = new Bar(BarType.Tick, barFactoryItem.BarSize, now, now, price, price, price, price, (long)size, 0L);
                                        sortedList.Add(barFactoryItem.BarSize, barState);
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Push, barState.bar));
                                    }
                                    else
                                    {
                                        barState.bar.EndTime = now;
                                        barState.bar.High = ((price > barState.bar.High) ? price : barState.bar.High);
                                        barState.bar.Low = ((price < barState.bar.Low) ? price : barState.bar.Low);
                                        barState.bar.Close = price;
                                        barState.bar.Volume += (long)size;
                                        barState.count += 1L;
                                    }
                                    // Completion needs exact equality, so a BarSize of 1 opens and
                                    // closes a bar in the same call, and removing the state makes
                                    // the next tick start a new bar.
                                    if (barState.count == barFactoryItem.BarSize)
                                    {
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Pop, barState.bar));
                                        sortedList.Remove(barFactoryItem.BarSize);
                                    }
                                    break;
                                }
                            case BarType.Volume:
                                {
                                    Bar bar2 = sortedList[barFactoryItem.BarSize] as Bar;
                                    if (bar2 == null)
                                    {
                                        bar2 = new Bar(BarType.Volume, barFactoryItem.BarSize, now, now, price, price, price, price, (long)size, 0L);
                                        sortedList.Add(barFactoryItem.BarSize, bar2);
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Push, bar2));
                                    }
                                    else
                                    {
                                        bar2.EndTime = now;
                                        bar2.High = ((price > bar2.High) ? price : bar2.High);
                                        bar2.Low = ((price < bar2.Low) ? price : bar2.Low);
                                        bar2.Close = price;
                                        bar2.Volume += (long)size;
                                    }
                                    // A bar closes once its volume reaches the size, so it can
                                    // overshoot. For example, with size 1000, ticks of 600 and
                                    // then 500 close a bar with volume 1100. A first tick already
                                    // at or above the size opens and closes at once.
                                    if (bar2.Volume >= barFactoryItem.BarSize)
                                    {
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Pop, bar2));
                                        sortedList.Remove(barFactoryItem.BarSize);
                                    }
                                    break;
                                }
                            // The range size is counted in units of 0.0001 of price, e.g. BarSize
                            // 10 means a high-low range of 0.0010.
                            case BarType.Range:
                                {
                                    Bar bar3 = sortedList[barFactoryItem.BarSize] as Bar;
                                    if (bar3 == null)
                                    {
                                        bar3 = new Bar(BarType.Range, barFactoryItem.BarSize, now, now, price, price, price, price, (long)size, 0L);
                                        sortedList.Add(barFactoryItem.BarSize, bar3);
                                        list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Push, bar3));
                                    }
                                    else
                                    {
                                        bar3.EndTime = now;
                                        bar3.High = ((price > bar3.High) ? price : bar3.High);
                                        bar3.Low = ((price < bar3.Low) ? price : bar3.Low);
                                        bar3.Close = price;
                                        bar3.Volume += (long)size;
                                        bool flag2 = false;
                                        // When the range reaches the size, the bar is capped at
                                        // exactly that range on the side the new price hit and
                                        // closed. A new bar then opens at the price, with the
                                        // capped edge as its opposite extreme. The loop repeats
                                        // while the new bar still spans the size. For example,
                                        // size 10, low 1.2000, price 1.2025: the first bar closes
                                        // with high 1.2010, the next with low 1.2010 and high
                                        // 1.2020, and a bar from 1.2020 to 1.2025 stays open.
                                        while (!flag2)
                                        {
                                            if (10000.0 * (bar3.High - bar3.Low) >= (double)barFactoryItem.BarSize)
                                            {
                                                // The new bar opens with zero volume; the tick's
                                                // size was already added to the bar being closed.
                                                Bar bar4 = new Bar(BarType.Range, barFactoryItem.BarSize, now, now, price, price, price, price, 0L, 0L);
                                                if (bar3.High == price)
                                                {
                                                    bar3.High = bar3.Low + (double)barFactoryItem.BarSize / 10000.0;
                                                    bar3.Close = bar3.High;
                                                    bar4.Low = bar3.High;
                                                }
                                                if (bar3.Low == price)
                                                {
                                                    bar3.Low = bar3.High - (double)barFactoryItem.BarSize / 10000.0;
                                                    bar3.Close = bar3.Low;
                                                    bar4.High = bar3.Low;
                                                }
                                                list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Pop, bar3));
                                                list.Add(new BarFactory.BarNotification(BarFactory.PushPop.Push, bar4));
                                                // Replaces the stored open bar so later ticks extend
                                                // the newest bar of the gap.
                                                sortedList[barFactoryItem.BarSize] = bar4;
                                                if (10000.0 * (bar4.High - bar4.Low) >= (double)barFactoryItem.BarSize)
                                                {
                                                    bar3 = bar4;
                                                    flag2 = false;
                                                }
                                                else
                                                {
                                                    flag2 = true;
                                                }
                                            }
                                            else
                                            {
                                                flag2 = true;
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Session items build nothing here; their empty SortedList is removed
                            // just below.
                            case BarType.Session:
                                break;
                            default:
                                // The exception leaves the lock, and any notifications already
                                // queued for this tick are not raised.
                                throw new NotSupportedException(Resource.BarFactory011 + barFactoryItem.BarType);
                        }
                        // Removing empty tables lets lookups treat a missing entry as having no
                        // open bar.
                        if (sortedList.Count == 0)
                        {
                            hashtable.Remove(barFactoryItem.BarType);
                            if (hashtable.Count == 0)
                            {
                                this.instr_bartypesize_list.Remove(instrument);
                            }
                        }
                    }
                }
            }
            // Notifications are raised in the order they were queued, so for a range bar the Pop
            // of the old bar comes before the Push of its successor.
            foreach (BarFactory.BarNotification current in list)
            {
                switch (current.kind)
                {
                    case BarFactory.PushPop.Push:
                        {
                            Bar bar5 = current.bar;
                            this.Push(bar5, instrument);
                            if (bar5.BarType == BarType.Time)
                            {
                                // Schedules the close of a time bar at its begin time plus its
                                // size in seconds; the same end time from several instruments or
                                // items gets one reminder.
                                this.AddReminderIfNeeded(bar5.BeginTime.AddSeconds((double)bar5.Size));
                            }
                            break;
                        }
                    case BarFactory.PushPop.Pop:
                        this.Pop(current.bar, instrument);
                        break;
                }
            }
        }

        public override string ToString()
        {
            return Resource.BarFactory008;
        }

        /// <summary>
        /// Registers OnReminder with the Clock for a time not yet in the reminders table, and
        /// records that time there.
        /// </summary>
        private void AddReminderIfNeeded(DateTime time)
        {
            if (!this.reminders.Contains(time))
            {
                Clock.AddReminder(new ReminderEventHandler(this.OnReminder), time, null);
                this.reminders.Add(time, null);
            }
        }

        private void Pop(Bar bar, IFIXInstrument instr)
        {
            // Marks the bar complete before NewBar is raised; events are raised with a null
            // sender.
            bar.IsComplete = true;
            if (this.NewBar != null)
            {
                this.NewBar(null, new BarEventArgs(bar, instr, null));
            }
        }

        private void Push(Bar bar, IFIXInstrument instr)
        {
            if (this.NewBarOpen != null)
            {
                this.NewBarOpen(null, new BarEventArgs(bar, instr, null));
            }
        }

        /// <summary>
        /// The value passed as bartime is the bar size of the time bars just closed, which is the
        /// key used in OnReminder.
        /// </summary>
        private void NewBarSliceMethod(long bartime)
        {
            if (this.NewBarSlice != null)
            {
                this.NewBarSlice(null, new BarSliceEventArgs(bartime, null));
            }
        }

        /// <summary>
        /// Collects, under the lock, every open time bar whose begin time plus size exactly equals
        /// the signal time, sets its EndTime to that time and removes it. The bars are grouped by
        /// size in a SortedList. After the lock is released, each group raises NewBar for each of
        /// its bars and then one NewBarSlice, in ascending size order.
        /// </summary>
        private void OnReminder(ReminderEventArgs e)
        {
            SortedList sortedList = new SortedList();
            lock (this)
            {
                // Both loops iterate copies, because entries are removed from the live tables
                // inside them.
                foreach (DictionaryEntry dictionaryEntry in new Hashtable(this.instr_bartypesize_list))
                {
                    IFIXInstrument iFIXInstrument = (IFIXInstrument)dictionaryEntry.Key;
                    Hashtable hashtable = (Hashtable)dictionaryEntry.Value;
                    SortedList sortedList2 = hashtable[BarType.Time] as SortedList;
                    if (sortedList2 != null)
                    {
                        foreach (DictionaryEntry dictionaryEntry2 in new SortedList(sortedList2))
                        {
                            long num = (long)dictionaryEntry2.Key;
                            Bar bar = (Bar)dictionaryEntry2.Value;
                            if (bar.BeginTime.AddSeconds((double)num) == e.SignalTime)
                            {
                                bar.EndTime = e.SignalTime;
                                ArrayList arrayList = sortedList[num] as ArrayList;
                                if (arrayList == null)
                                {
                                    arrayList = new ArrayList();
                                    sortedList.Add(num, arrayList);
                                }
                                arrayList.Add(new KeyValuePair<IFIXInstrument, Bar>(iFIXInstrument, bar));
                                sortedList2.Remove(num);
                            }
                        }
                        if (sortedList2.Count == 0)
                        {
                            hashtable.Remove(BarType.Time);
                        }
                        // The instrument entry is dropped only when its time table existed and its
                        // BarType table ended up empty.
                        if (hashtable.Count == 0)
                        {
                            this.instr_bartypesize_list.Remove(iFIXInstrument);
                        }
                    }
                }
            }
            foreach (DictionaryEntry dictionaryEntry3 in sortedList)
            {
                long bartime = (long)dictionaryEntry3.Key;
                ArrayList arrayList2 = (ArrayList)dictionaryEntry3.Value;
                foreach (KeyValuePair<IFIXInstrument, Bar> current in arrayList2)
                {
                    this.Pop(current.Value, current.Key);
                }
                this.NewBarSliceMethod(bartime);
            }
            // Forgets the time so a later bar ending at the same instant can register a new
            // reminder.
            this.reminders.Remove(e.SignalTime);
        }

        /// <summary>
        /// Floors the time of day to a multiple of barSize seconds counted from midnight, dropping
        /// fractional seconds. For example, 10:07:35 is 36455 seconds; with size 300 that gives 121
        /// × 300 = 36300, which is 10:05:00. A barSize of 0 throws DivideByZeroException.
        /// </summary>
        private static DateTime Normalize(DateTime now, long barSize)
        {
            long num = (long)now.TimeOfDay.TotalSeconds / barSize * barSize;
            return now.Date.AddSeconds((double)num);
        }
    }
}
