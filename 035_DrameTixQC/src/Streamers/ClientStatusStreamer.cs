/*
 * Encodes ClientStatusInfo as a flag byte, the Int32 client id and one status byte, then the
 * client and product names as length-prefixed strings; Read consumes them in that order.
 */
using System.IO;
using DrameTix.QC.Data;

namespace DrameTix.QC.Streamers
{
    /// <summary>
    /// Represents client status info streamer. Streamer has a unique identifier 201.
    /// </summary>
    public class ClientStatusStreamer : ObjectStreamer
    {

        public ClientStatusStreamer() 
        {
            typeId = 201;
            type = typeof(ClientStatusInfo);
        }

        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            int clientId = reader.ReadInt32();
            // Any byte is cast without a check, so a value such as 2 gives a ClientStatus that is
            // neither Connected nor Disconnected.
            ClientStatus status = (ClientStatus)reader.ReadByte();
            string clientName = reader.ReadString();
            string productName = reader.ReadString();
            return new ClientStatusInfo(clientId, status, clientName, productName);
        }
        
        public override void Write(BinaryWriter writer, object obj)
        {
            byte flags = 0;
            writer.Write(flags);

            ClientStatusInfo info = obj as ClientStatusInfo;
            writer.Write(info.ClientId);
            writer.Write((byte)info.Status);
            // A null name or product makes BinaryWriter.Write throw ArgumentNullException.
            writer.Write(info.ClientName);
            writer.Write(info.ProductName);
        }
    }
}
