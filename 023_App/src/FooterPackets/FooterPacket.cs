namespace FooterPackets
{
    /// <summary>
    /// A received packet of a tag the provider does not handle; only its text is reported.
    /// </summary>
    internal class FooterPacket : Packets.Packet
    {
    }
}
