/*
 * Immutable message reporting a client's status, name and product under the client status type
 * code; every value is fixed by the constructor, since all setters are private.
 */
namespace DrameTix.QC.Data
{
  public class ClientStatusInfo : DataObject
  {
    public int ClientId { get; private set; }

    public ClientStatus Status { get; private set; }

    public string ClientName { get; private set; }

    public string ProductName { get; private set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.ClientStatus; }
    }

    public ClientStatusInfo(int clientId, ClientStatus status, string clientName, string productName)
    {
      ClientId = clientId;
      Status = status;
      ClientName = clientName;
      ProductName = productName;
    }
  }
}
