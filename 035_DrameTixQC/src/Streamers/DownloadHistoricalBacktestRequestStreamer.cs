/*
 * Streamer with id 242 for DownloadHistoricalBacktestRequest. Write emits a zero flag byte before
 * the Id and Read discards that byte. ClientId is not written, so it stays 0 on a received request
 * until it is set.
 */
using System.IO;
using DrameTix.QC.Data;
namespace DrameTix.QC.Streamers
{
    public class DownloadHistoricalBacktestRequestStreamer:ObjectStreamer
    {
        public DownloadHistoricalBacktestRequestStreamer()
	    {
            typeId = 242;
            type = typeof(DownloadHistoricalBacktestRequest);
	    }
        public override object Read(BinaryReader reader)
        {
            reader.ReadByte();
            return new DownloadHistoricalBacktestRequest(reader.ReadInt32());
        }
        public override void Write(BinaryWriter writer, object obj)
        {

            byte flags = 0;
            writer.Write(flags);

            // If obj is not a DownloadHistoricalBacktestRequest, the cast yields null and the next
            // line throws.
            DownloadHistoricalBacktestRequest runListReponse = obj as DownloadHistoricalBacktestRequest;
            writer.Write(runListReponse.Id);
        }
    }
}
