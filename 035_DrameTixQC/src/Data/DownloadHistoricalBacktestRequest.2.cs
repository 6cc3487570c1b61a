/*
 * Request that names a backtest by an Id fixed at construction; ClientId can be set afterwards and
 * is not written by DownloadHistoricalBacktestRequestStreamer.
 */
using DrameTix.QC.Streamers;

namespace DrameTix.QC.Data
{
    public class DownloadHistoricalBacktestRequest : MessageStreamer
    {
        double id;
        int clientId;

        public double Id
        {
            get { return id; }
        }

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        public DownloadHistoricalBacktestRequest(double id)
        {
            this.id = id;
        }
    }
}
