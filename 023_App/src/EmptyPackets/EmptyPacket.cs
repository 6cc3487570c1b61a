namespace EmptyPackets
{
    /// <summary>
    /// The server's heartbeat ('H'), the tag alone.
    /// </summary>
    internal class EmptyPacket : Packets.Packet
    {
    }
}
