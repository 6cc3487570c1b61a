/*
 * Asks for the strategy run list on behalf of a user name, which is fixed at construction.
 */
namespace DrameTix.QC.Data
{
  public class StrategyRunListRequest : DataObject
  {
    public string UserName { get; private set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.StrategyRunListRequest; }
    }

    public StrategyRunListRequest(string userName)
    {
      UserName = userName;
    }
  }
}
