/*
 * Describes a client by id plus a free-form metadata table, tagged with the client info type code.
 */
using System.Collections.Generic;

namespace DrameTix.QC.Data
{
  public class ClientInfo : DataObject
  {
    public Dictionary<string, object> Metadata;

    public int ClientId { get; set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.ClientInfo; }
    }

    public ClientInfo(int clientId)
    {
      ClientId = clientId;
      Metadata = new Dictionary<string, object>();
    }

    /// <summary>
    /// Defaults the client id to -1.
    /// </summary>
    public ClientInfo() : this(-1)
    {
    }
  }
}
