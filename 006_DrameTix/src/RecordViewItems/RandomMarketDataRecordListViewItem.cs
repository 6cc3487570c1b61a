using System.Windows.Forms;
using DrameTix.Providers.Records;

namespace RecordViewItems
{
    /// <summary>
    /// One subscription of the random data provider: the instrument's symbol, then whether trades
    /// and quotes are sent for it.
    /// </summary>
    internal class RandomMarketDataRecordListViewItem : ListViewItem
    {
        public RandomMarketDataRecordListViewItem(MarketDataRecord record)
            : base(new string[] { record.Instrument.Symbol, record.Trades.ToString(), record.Quotes.ToString() })
        {
        }
    }
}
