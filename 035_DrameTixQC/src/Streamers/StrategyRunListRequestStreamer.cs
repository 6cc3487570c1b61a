/*
 * Streamer with id 240 for StrategyRunListRequest. Write emits a zero flag byte and the user name
 * as a length-prefixed string, and Read skips the flag and rebuilds the request from that string.
 */
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
   public class StrategyRunListRequestStreamer:ObjectStreamer
    {
        public StrategyRunListRequestStreamer()
	    {
            typeId = 240;
            type = typeof(StrategyRunListRequest);
	    }
        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            return new StrategyRunListRequest(reader.ReadString());
        }
        public override void Write(BinaryWriter writer, object obj)
        {

            byte flags = 0;
            writer.Write(flags);

            StrategyRunListRequest runListReponse = obj as StrategyRunListRequest;
            writer.Write(runListReponse.UserName);
        }
    }
}
