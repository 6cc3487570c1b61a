/*
 * Message with no fields, whose type code alone asks for client status.
 */
namespace DrameTix.QC.Data
{
  public class ClientStatusRequest : DataObject
  {
    public override byte TypeId
    {
      get { return QuantControllerDataType.ClientStatusRequest; }
    }
  }
}
