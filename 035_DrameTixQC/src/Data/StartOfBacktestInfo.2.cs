/*
 * Immutable message that pairs a client id with an integer backtest id; StartOfBacktestStreamer
 * writes both as Int32 after a flag byte, like EndOfBacktestInfo.
 */
using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
   public class StartOfBacktestInfo:MessageStreamer
    {
        int clientId;
        int backtestId;

        public int ClientId
        {
            get { return clientId; }
        }
        public int BacktestId
        {
            get { return backtestId; }
        }

        public StartOfBacktestInfo(int clientId, int backtestId)
        {
            this.clientId = clientId;
            this.backtestId = backtestId;
        }
    }
}
