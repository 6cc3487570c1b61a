/*
 * Immutable marker that a client's backtest has started, pairing the client id with the backtest
 * id under the start-of-backtest type code.
 */
namespace DrameTix.QC.Data
{
  public class StartOfBacktestInfo : DataObject
  {
    public int ClientId { get; private set; }

    public int BacktestId { get; private set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.StartOfBacktest; }
    }

    public StartOfBacktestInfo(int clientId, int backtestId)
    {
      ClientId = clientId;
      BacktestId = backtestId;
    }
  }
}
