using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
    /// <summary>
    /// Represents a client status request streamer. Streamer has a unique identifier 202.
    /// </summary>
    public class ClientStatusRequestStreamer : ObjectStreamer
    {

        public ClientStatusRequestStreamer() 
        {
            // Type id 202 identifies this message to the streamer manager.
            typeId = 202;
            type = typeof(ClientStatusRequest);
        }

        public override object Read(BinaryReader reader)
        {
            // The request carries no fields, so nothing is read and Write emits no bytes, not even
            // a flags byte.
            return new ClientStatusRequest();
        }

        public override void Write(BinaryWriter writer, object obj)
        {
        
        }
    }
}
