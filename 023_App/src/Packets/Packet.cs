using FlagRecords;

namespace Packets
{
    /// <summary>
    /// One packet between the provider and the order server: a type byte (the tag) and the type's
    /// fixed-width ASCII fields. On the wire each packet is one line, ended by a line feed.
    /// </summary>
    internal class Packet : FlagRecord
    {
        /// <summary>
        /// A received packet; PacketFactory attaches its bytes.
        /// </summary>
        protected Packet()
        {
        }

        /// <summary>
        /// A packet to send, blank after its tag.
        /// </summary>
        protected Packet(byte tag, int size) : base(tag, size)
        {
        }

        public byte Tag()
        {
            return GetFlag();
        }
    }
}
