/*
 * Immutable marker that a client's backtest has ended, carrying the client and backtest ids under
 * the end-of-backtest type code.
 */
namespace DrameTix.QC.Data
{
  public class EndOfBacktestInfo : DataObject
  {
    public int ClientId { get; private set; }

    public int BacktestId { get; private set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.EndOfBacktest; }
    }

    public EndOfBacktestInfo(int clientId, int backtestId)
    {
      ClientId = clientId;
      BacktestId = backtestId;
    }
  }
}
