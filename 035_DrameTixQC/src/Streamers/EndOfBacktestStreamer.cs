/*
 * Streamer with id 254 that writes EndOfBacktestInfo as a zero flag byte, then the client id and
 * backtest id as Int32, 9 bytes in all. Read discards the flag and consumes the two ids in the
 * same order.
 */
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
      public class EndOfBacktestStreamer:ObjectStreamer
    {
        public EndOfBacktestStreamer() {
            typeId = 254;
            type = typeof(EndOfBacktestInfo);
        }

        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            int clientId = reader.ReadInt32();
            int backtestId = reader.ReadInt32();
            return new EndOfBacktestInfo(clientId, backtestId);
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            byte flags = 0;
            writer.Write(flags);

            EndOfBacktestInfo info = obj as EndOfBacktestInfo;
            writer.Write(info.ClientId);
            writer.Write(info.BacktestId);
        }
    }
}
