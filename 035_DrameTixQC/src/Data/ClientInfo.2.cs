/*
 * Carries a client id and a metadata dictionary that ClientInfoStreamer writes entry by entry and
 * fills again on read.
 */
using System.Collections.Generic;
using DrameTix;
using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
    /// <summary>
    /// Represents a client info message.
    /// </summary>
    public class ClientInfo : MessageStreamer
    {
        int clientId;
        Dictionary<string, object> metadata;

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers and the streamer add entries
        /// through it.
        /// </summary>
        public Dictionary<string, object> Metadata
        {
            get { return metadata; }
        }

        public int ClientId
        {
            get { return clientId; }
        }

        public ClientInfo(int clientId)
        {
            this.clientId = clientId;
            metadata = new Dictionary<string, object>();
        }
    }
}
