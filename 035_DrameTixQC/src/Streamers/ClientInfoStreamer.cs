/*
 * Serializes ClientInfo as a flag byte, the Int32 client id and an Int32 entry count, then each
 * metadata key as a string followed by its value, which is handed to streamerManager. Read
 * consumes the same sequence, so the entry count and the key-then-value order must match what
 * Write emitted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DrameTix.QC.Data;


namespace DrameTix.QC.Streamers
{
    /// <summary>
    /// Represents a client information streamer. Streamer has a unique identifier 203.
    /// </summary>
    public class ClientInfoStreamer : ObjectStreamer
    {

        public ClientInfoStreamer()
        {
            typeId = 203;
            type = typeof(ClientInfo);
        }

        public override object Read(BinaryReader reader)
        {
            // Discards the flag byte, which Write sets to 0.
            reader.ReadByte();
            int clientId = reader.ReadInt32();
            int metaDataCount = reader.ReadInt32();



            ClientInfo clientInfo = new ClientInfo(clientId);
            // A count of 0 or less skips the loop and leaves the metadata empty; a repeated key
            // makes Dictionary.Add throw.
            for (int i = 0; i < metaDataCount; i++)
            {
                string key = reader.ReadString();
                object value = streamerManager.Deserialize(reader);
                clientInfo.Metadata.Add(key, value);
            
            }
            return clientInfo;
        }

        public override void Write(BinaryWriter writer, object obj)
        {
        
            byte flags = 0;
            writer.Write(flags);

            ClientInfo clientInfo = obj as ClientInfo;
            writer.Write(clientInfo.ClientId);
            writer.Write(clientInfo.Metadata.Count);
            foreach (KeyValuePair<string, object> kvp in clientInfo.Metadata)
            {
                writer.Write(kvp.Key);
                streamerManager.Serialize(writer, kvp.Value);            
            }
        }
    }
}
