/*
 * Carries a backtest's content bytes with the backtest and client ids;
 * DownloadHistoricalBacktestResponseStreamer writes the array with a length prefix.
 */
using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
    public class DownloadHistoricalBacktestResponse : MessageStreamer
    {
        byte[] content;
        double backtestId;
        int clientId;
        public double BacktestId
        {
            get { return backtestId; }
            set { backtestId = value; }
        }

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        public byte[] Content
        {
            get { return content; }
        }
        public DownloadHistoricalBacktestResponse(byte[] buffer,double backtestId,int clientId)
        {
            // Stores the caller's array by reference, so later changes to that array show through
            // Content.
            this.content = buffer;
            this.backtestId = backtestId;
            this.clientId = clientId;
        }
    }
}
