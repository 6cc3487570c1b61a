namespace StandardPackets
{
    /// <summary>
    /// The provider's heartbeat ('R'), the tag alone; it answers each server heartbeat.
    /// </summary>
    internal class StandardPacket : Packets.Packet
    {
        public StandardPacket() : base((byte)'R', 1)
        {
        }
    }
}
