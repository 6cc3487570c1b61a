/*
 * Defines a byte-backed connection status and an event that carries a client's id, status, name
 * and product, which ClientStatusStreamer writes with the status as a single byte.
 */
namespace DrameTix.QC.Data
{
    /// <summary>
    /// The byte backing matches the one status byte on the wire: Connected is 0 and Disconnected is
    /// 1.
    /// </summary>
    public enum ClientStatus:byte
    {
        Connected,
        Disconnected
    }
    /// <summary>
    /// Represents a client status info message.
    /// </summary>
    public class ClientStatusInfo:Event
    {
        int clientId;
        ClientStatus clientStatus;
        string clientName;
        string productName;
        
        public ClientStatus Status
        {
            get { return clientStatus; }
        }

        public string ClientName
        {
            get { return clientName; }
        }

        public string ProductName
        {
            get { return productName; }
        }

        public int ClientId
        {
            get { return clientId; }
        }

        /// <summary>
        /// All four values are fixed here, because the class exposes no setters.
        /// </summary>
        public ClientStatusInfo(int id,ClientStatus status,string name,string product)
        {
            clientId = id;
            clientStatus = status;
            clientName = name;
            productName = product;
        }

    }
}
