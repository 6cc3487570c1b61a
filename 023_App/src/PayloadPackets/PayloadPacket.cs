using App.Factories;

namespace PayloadPackets
{
    /// <summary>
    /// A record from the server ('S'): after the tag, the record's time, type and fields.
    /// </summary>
    internal class PayloadPacket : Packets.Packet
    {
        /// <summary>
        /// The record, as a view over this packet's bytes after the tag.
        /// </summary>
        public EntityBuilder Body()
        {
            EntityBuilder body = new EntityBuilder();
            body.Attach(GetData(), GetStart() + 1, GetLength() - 1);
            return body;
        }
    }
}
