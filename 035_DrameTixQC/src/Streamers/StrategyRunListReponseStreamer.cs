/*
 * Streamer with id 241 for StrategyRunListReponse. After a zero flag byte it writes the name,
 * timestamp ticks, IP, port, solution, mode, id, client id and completion flag, and Read takes
 * them back in that order. Changing the order on either side shifts every field that follows.
 */
using System;
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
    public class StrategyRunListReponseStreamer:ObjectStreamer
    {
        public StrategyRunListReponseStreamer() {

            typeId = 241;
            type = typeof(StrategyRunListReponse);
        }

        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            string name = reader.ReadString();
            // Only Ticks is sent, so the rebuilt DateTime has DateTimeKind.Unspecified whatever
            // Kind the sender used.
            DateTime dateTime = new DateTime(reader.ReadInt64());
            string ip = reader.ReadString();
            int port = reader.ReadInt32();
            string solution = reader.ReadString();
            string mode = reader.ReadString();
            int id = reader.ReadInt32();
            int clientId = reader.ReadInt32();
            // ReadBoolean treats any nonzero byte as true; Write emits one byte for IsCompleted.
            bool isCompleted = reader.ReadBoolean();
            return new StrategyRunListReponse(name,dateTime,ip,port,solution,mode,id,clientId,isCompleted);
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            
            byte flags = 0;
            writer.Write(flags);

            StrategyRunListReponse runListReponse = obj as StrategyRunListReponse;
            writer.Write(runListReponse.Name);
            writer.Write(runListReponse.DateTime.Ticks);
            writer.Write(runListReponse.IP);
            writer.Write(runListReponse.Port);
            writer.Write(runListReponse.Solution);
            writer.Write(runListReponse.Mode);
            writer.Write(runListReponse.Id);
            writer.Write(runListReponse.ClientId);
            writer.Write(runListReponse.IsCompleted);
        }
    }
}
