/*
 * Streamer with id 253 that works like EndOfBacktestStreamer for StartOfBacktestInfo: a zero flag
 * byte, an Int32 client id and an Int32 backtest id, so each message is 1 + 4 + 4 = 9 bytes. Read
 * must consume them in the same order.
 */
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers { 
public  class StartOfBacktestStreamer:ObjectStreamer
    {
        public StartOfBacktestStreamer()
        {
            typeId = 253;
            type = typeof(StartOfBacktestInfo);
        }

        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            int clientId = reader.ReadInt32();
            int backtestId = reader.ReadInt32();
            return new StartOfBacktestInfo(clientId, backtestId);
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            byte flags = 0;
            writer.Write(flags);

            StartOfBacktestInfo info = obj as StartOfBacktestInfo;
            writer.Write(info.ClientId);
            writer.Write(info.BacktestId);
        }
    }
}
