/*
 * Builds the outgoing request that removes a topic. The constructor stamps message type 3006 into
 * a new header, and GetBytes writes the header's first 26 bytes and the topic ID into a 36-byte
 * buffer.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NIRemoveTopicMessage
    {
        public const int messageType = 3006;

        public const int totalLen = 36;
        public const int headerLen = 26;
        public const int topicIDLen = 10;

        public const int headerPos = 0;
        public const int topicIDPos = 26;

        public HeaderMessage header;

        public string TopicID
        {
            get;
            set;
        }

        public NIRemoveTopicMessage()
        {
            header = new HeaderMessage();
            header.MessageType = messageType;
        }

        public byte[] GetBytes()
        {
            byte[] output = new byte[totalLen];
            byte[] headerBytes = header.GetBytes();
            // TopicID must be set; it is left-padded with '0', so "123" becomes "0000000123".
            byte[] topicIDBytes = Encoding.ASCII.GetBytes(TopicID.PadLeft(NIRemoveTopicMessage.topicIDLen, '0'));

            Buffer.BlockCopy(headerBytes, 0, output, 0, headerLen);
            Buffer.BlockCopy(topicIDBytes, 0, output, topicIDPos, topicIDLen);

            return output;
        }
    }
}
