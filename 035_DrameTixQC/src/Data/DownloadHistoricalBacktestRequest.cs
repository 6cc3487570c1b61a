/*
 * Asks for a historical backtest download, identified by the public Id field set in the
 * constructor.
 */
namespace DrameTix.QC.Data
{
  public class DownloadHistoricalBacktestRequest : DataObject
  {
    public int Id;

    public override byte TypeId
    {
      get { return QuantControllerDataType.DownloadHistoricalBacktestRequest; }
    }

    public DownloadHistoricalBacktestRequest(int id)
    {
      Id = id;
    }
  }
}
