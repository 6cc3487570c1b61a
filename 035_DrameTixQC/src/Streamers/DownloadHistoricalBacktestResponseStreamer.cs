/*
 * Streamer with id 243 for DownloadHistoricalBacktestResponse; it sends the content bytes with a
 * length prefix after a flag byte, followed by the backtest and client ids.
 */
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
    public class DownloadHistoricalBacktestResponseStreamer:ObjectStreamer
    {
        public DownloadHistoricalBacktestResponseStreamer()
	    {
            typeId = 243;
            type = typeof(DownloadHistoricalBacktestResponse);
	    }
        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            int numCars = reader.ReadInt32();
            // ReadBytes returns fewer than numCars bytes if the stream ends early, and it throws
            // on a negative count.
            byte[] test = reader.ReadBytes(numCars);
            int backtestId = reader.ReadInt32();
            int clientId = reader.ReadInt32();
            return new DownloadHistoricalBacktestResponse(test,backtestId,clientId);
        }
        public override void Write(BinaryWriter writer, object obj)
        {

            byte flags = 0;
            writer.Write(flags);

            DownloadHistoricalBacktestResponse runListReponse = obj as DownloadHistoricalBacktestResponse;
            // The Int32 length tells Read how many bytes to take: a 3-byte Content writes 3 and
            // then those 3 bytes, and a null Content throws here.
            writer.Write(runListReponse.Content.Length);
            writer.Write(runListReponse.Content);
            writer.Write(runListReponse.BacktestId);
            writer.Write(runListReponse.ClientId);
        }
    }
}
