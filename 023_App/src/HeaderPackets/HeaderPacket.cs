namespace HeaderPackets
{
    /// <summary>
    /// The provider's logout ('O'), the tag alone.
    /// </summary>
    internal class HeaderPacket : Packets.Packet
    {
        public HeaderPacket() : base((byte)'O', 1)
        {
        }
    }
}
