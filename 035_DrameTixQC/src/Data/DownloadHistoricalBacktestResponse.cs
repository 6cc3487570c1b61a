/*
 * Returns a downloaded backtest's raw bytes with the backtest and client ids; all three are public
 * mutable fields, so receivers can change them.
 */
namespace DrameTix.QC.Data
{
  public class DownloadHistoricalBacktestResponse : DataObject
  {
    public byte[] Content;
    public int BacktestId;
    public int ClientId;

    public override byte TypeId
    {
      get { return QuantControllerDataType.DownloadHistoricalBacktestResponse; }
    }

    public DownloadHistoricalBacktestResponse(byte[] content, int backtestId, int clientId)
    {
      Content = content;
      BacktestId = backtestId;
      ClientId = clientId;
    }
  }
}
