/*
 * Immutable message that pairs a client id with an integer backtest id; EndOfBacktestStreamer
 * writes both as Int32 after a flag byte.
 */
using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
    public class EndOfBacktestInfo :MessageStreamer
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

        public EndOfBacktestInfo(int clientId, int backtestId)
        {
            this.clientId = clientId;
            this.backtestId = backtestId;
        }
    }
}
