/*
 * Parses streamed market data replies. TableReply splits the table text into rows, and each row
 * becomes one MarketData record of 36 columns, indexed 0 to 35. The constructor is protected and
 * takes its label from the caller, so only derived classes create instances, all in Stream mode.
 * Each SetContent call replaces Data with a fresh array built in row order.
 */
namespace MarketDataReplies
{
    using Fields;
    using ReplyModes;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class MarketDataReply : TableReply
    {
        /// <summary>
        /// Null until the first SetContent; each later call swaps in a new array rather than
        /// appending to the old one.
        /// </summary>
        private MarketData[] data;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected MarketDataReply(string label) : base(ReplyMode.Stream, label)
        {
        }

        [LogField(IsArray=true)]
        public MarketData[] Data
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return data;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                data = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // GetRows has no rows until this base call assigns them.
            base.SetContent(text);
            List<MarketData> list = new List<MarketData>();
            MarketData marketData;
            foreach (FieldList row in GetRows())
            {
                marketData = new MarketData();
                // Indices are positional and mix decimal and hex literals in one unbroken run: 16,
                // then 0x11 (17) to 0x13 (19), 20, 0x15 (21) to 0x1d (29), 30, then 0x1f (31) to
                // 0x23 (35). Changing the column layout means shifting every later index.
                marketData.paper_no = row.GetInt(0);
                marketData.open_price = row.GetDouble(1);
                marketData.last_price = row.GetDouble(2);
                marketData.avg_price = row.GetDouble(3);
                marketData.close_price = row.GetDouble(4);
                marketData.change = row.GetDouble(5);
                marketData.max_deal = row.GetDouble(6);
                marketData.min_deal = row.GetDouble(7);
                marketData.sum_qty = row.GetDouble(8);
                marketData.sum_volume = row.GetDouble(9);
                // Columns 10 to 13 are read as integers, while the price and sum columns around
                // them use GetDouble.
                marketData.last_qty = row.GetInt(10);
                marketData.no_deal = row.GetInt(11);
                marketData.sell_qty = row.GetInt(12);
                marketData.buy_qty = row.GetInt(13);
                marketData.sell = row.GetDouble(14);
                marketData.buy = row.GetDouble(15);
                marketData.reserved_backward_cap = row.GetString(16);
                // Column 17 is the only date, read in Timestamp form.
                marketData.i_last_update = row.GetDate(0x11, DateFields.DateField.Timestamp);
                marketData.high_bid = row.GetDouble(0x12);
                marketData.low_offer = row.GetDouble(0x13);
                marketData.prev_price = row.GetDouble(20);
                marketData.@yield = row.GetDouble(0x15);
                marketData.avg_yield = row.GetDouble(0x16);
                marketData.close_yield = row.GetDouble(0x17);
                marketData.price2prev_avg = row.GetDouble(0x18);
                marketData.buy_sqty = row.GetInt(0x19);
                marketData.buy_count = row.GetInt(0x1a);
                marketData.sell_sqty = row.GetInt(0x1b);
                marketData.sell_count = row.GetInt(0x1c);
                marketData.status = row.GetInt(0x1d);
                marketData.market_watch = row.GetDouble(30);
                marketData.euro_spread = row.GetDouble(0x1f);
                marketData.open_pos_qty = row.GetInt(0x20);
                marketData.volatility = row.GetDouble(0x21);
                marketData.theor_price = row.GetDouble(0x22);
                marketData.assessed_price = row.GetDouble(0x23);
                list.Add(marketData);
            }
            Data = list.ToArray();
        }
    }
}
