/*
 * Byte type codes returned by each controller message's TypeId override; response and command
 * events use the literals 60 and 61 instead of entries here.
 */
namespace DrameTix.QC
{
  public class QuantControllerDataType
  {
    public const byte ClientStatus = 201;
    public const byte ClientStatusRequest = 202;
    public const byte ClientInfo = 203;
    public const byte StrategyLog = 220;
    public const byte StrategyLogList = 221;
    public const byte StrategyRunListRequest = 240;
    public const byte StrategyRunListReponse = 241;
    public const byte DownloadHistoricalBacktestRequest = 242;
    public const byte DownloadHistoricalBacktestResponse = 243;
    public const byte StartOfBacktest = 253;
    public const byte EndOfBacktest = 254;
  }
}
