/*
 * Tests BarFactory and OfflineBarFactory by calling OnNewTrade and OnNewQuote directly and
 * collecting finished bars from NewBar. Factory clears the factory's items, adds only those given,
 * sets the input and subscribes before any data arrives. The cases cover tick and volume bars that
 * close on their counts, an open range bar, quote input that skips repeated quotes, time bars
 * closed by the clock, and offline time bars closed by a later tick.
 */
using System;
using System.Collections.Generic;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    public class CoreBarFactoryTests
    {
        private static readonly FIXInstrument Instrument = new FIXInstrument { Symbol = "CORE.BF" };

        private static BarFactory Factory(BarFactoryInput input, List<Bar> bars, params BarFactoryItem[] items)
        {
            BarFactory factory = new BarFactory();
            // Clearing first means only the items passed in build bars.
            factory.Items.Clear();
            foreach (BarFactoryItem item in items)
                factory.Items.Add(item);
            factory.Input = input;
            // The list is locked because the time-bar test waits for the factory's clock rather
            // than for a trade call to add a bar.
            factory.NewBar += (s, e) => { lock (bars) bars.Add(e.Bar); };
            return factory;
        }

        [Fact]
        public void TickAndVolumeBarsCloseOnTheirCount()
        {
            List<Bar> bars = new List<Bar>();
            // Trades 10@60, 12@50 and 9@5: volume reaches 110 on the second trade, which closes
            // the volume bar with O10 H12 L10 C12; the third trade closes the 3-tick bar with O10
            // H12 L9 C9 and volume 115.
            BarFactory factory = Factory(BarFactoryInput.Trade, bars,
                new BarFactoryItem(BarType.Tick, 3, true), new BarFactoryItem(BarType.Volume, 100, true));
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 10, 60));
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 12, 50));
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 9, 5));

            Bar volume = bars[0];
            Assert.Equal(BarType.Volume, volume.BarType);
            Assert.Equal(110, volume.Volume);
            Assert.Equal(new[] { 10.0, 12.0, 10.0, 12.0 }, new[] { volume.Open, volume.High, volume.Low, volume.Close });
            Bar tick = bars[1];
            Assert.Equal(BarType.Tick, tick.BarType);
            Assert.True(tick.IsComplete);
            Assert.Equal(new[] { 10.0, 12.0, 9.0, 9.0 }, new[] { tick.Open, tick.High, tick.Low, tick.Close });
            Assert.Equal(115, tick.Volume);
            // Only two bars result, because the third trade's volume of 5 opens a new volume bar
            // that stays open.
            Assert.Equal(2, bars.Count);
        }

        [Fact]
        public void OpenRangeBarClosesAtItsLastPrice()
        {
            List<Bar> bars = new List<Bar>();
            BarFactory factory = Factory(BarFactoryInput.Trade, bars, new BarFactoryItem(BarType.Range, 20, true));
            Bar open = null;
            factory.NewBarOpen += (s, e) => open = e.Bar;
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 1.2000, 10));
            // A 0.0010 move does not close a range bar of size 20, so NewBar stays silent while
            // the open bar's Close follows the last price.
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 1.2010, 10));
            Assert.Empty(bars);
            Assert.Equal(1.2010, open.Close);
        }

        [Fact]
        public void QuoteBarsSkipRepeatedQuotesOfTheSide()
        {
            List<Bar> bars = new List<Bar>();
            BarFactory factory = Factory(BarFactoryInput.Bid, bars, new BarFactoryItem(BarType.Tick, 2, true));
            factory.OnNewQuote(Instrument, new Quote(DateTime.Now, 1.5, 10, 1.6, 10));
            // Only the ask changed, and the bid is the same 1.5 for 10, so this quote does not
            // count toward the 2-tick bid bar.
            factory.OnNewQuote(Instrument, new Quote(DateTime.Now, 1.5, 10, 1.7, 20));
            Assert.Empty(bars);
            // The new bid, 1.4, is the second tick: the bar opens at 1.5, closes at 1.4, and its
            // volume is 10 + 10 = 20.
            factory.OnNewQuote(Instrument, new Quote(DateTime.Now, 1.4, 10, 1.7, 20));
            Assert.Equal(new[] { 1.5, 1.4, 20.0 }, new[] { bars[0].Open, bars[0].Close, bars[0].Volume });

            factory.Input = BarFactoryInput.Middle;
            factory.OnNewQuote(Instrument, new Quote(DateTime.Now, 1.0, 3, 2.0, 4));
            // With Middle input two identical quotes still form a bar: (1.0 + 2.0) / 2 = 1.5 for
            // both open and close, and the volume is 6, which is 3 per quote.
            factory.OnNewQuote(Instrument, new Quote(DateTime.Now, 1.0, 3, 2.0, 4));
            Assert.Equal(new[] { 1.5, 1.5, 6.0 }, new[] { bars[1].Open, bars[1].Close, bars[1].Volume });
        }

        [Fact]
        public void TimeBarsCloseAtTheirEndByClockReminder()
        {
            List<Bar> bars = new List<Bar>();
            List<long> slices = new List<long>();
            BarFactory factory = Factory(BarFactoryInput.Trade, bars, new BarFactoryItem(BarType.Time, 1, true));
            factory.NewBarSlice += (s, e) => { lock (slices) slices.Add(e.BarSize); };
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 5, 1));
            factory.OnNewTrade(Instrument, new Trade(DateTime.Now, 6, 2));

            // No third trade is sent, so the bar can only close when the factory's clock reaches
            // its end and reports a slice of size 1.
            TestHost.Until(() => slices.Count > 0);
            Bar bar = Assert.Single(bars);
            Assert.Equal(bar.BeginTime.AddSeconds(1), bar.EndTime);
            // The bar starts on a whole second and lasts one second; its volume is 1 + 2 = 3.
            Assert.Equal(0, bar.BeginTime.Millisecond);
            Assert.Equal(3, bar.Volume);
            Assert.Equal(new long[] { 1 }, slices.ToArray());
        }

        [Fact]
        public void OfflineTimeBarsCloseOnTheFirstTickPastTheirEnd()
        {
            List<Bar> bars = new List<Bar>();
            OfflineBarFactory factory = new OfflineBarFactory();
            factory.Items.Add(new BarFactoryItem(BarType.Time, 60, true));
            factory.NewBar += (s, e) => bars.Add(e.Bar);
            // The trades come at 10:03:27, 10:03:47 and 10:04:00; a 60-second bar runs from
            // 10:03:00 to 10:04:00.
            DateTime t = new DateTime(2020, 1, 2, 10, 3, 27);
            factory.OnNewTrade(Instrument, new Trade(t, 10, 1));
            factory.OnNewTrade(Instrument, new Trade(t.AddSeconds(20), 11, 2));
            Assert.Empty(bars);
            // The trade at exactly 10:04:00 closes the earlier bar (O10, C11, volume 1 + 2 = 3)
            // and is not part of it.
            factory.OnNewTrade(Instrument, new Trade(t.AddSeconds(33), 12, 4));

            Bar bar = Assert.Single(bars);
            Assert.Equal(new DateTime(2020, 1, 2, 10, 3, 0), bar.BeginTime);
            Assert.Equal(new DateTime(2020, 1, 2, 10, 4, 0), bar.EndTime);
            Assert.Equal(new[] { 10.0, 11.0, 3.0 }, new[] { bar.Open, bar.Close, bar.Volume });
        }
    }
}
