namespace RangePackets
{
    /// <summary>
    /// The server's login acceptance ('A'); the provider reads none of its fields.
    /// </summary>
    internal class RangePacket : Packets.Packet
    {
    }
}
