namespace NamePackets
{
    /// <summary>
    /// The server's login refusal ('J'): the rest of the line names the reason.
    /// </summary>
    internal class NamePacket : Packets.Packet
    {
        public string Name()
        {
            return ReadAsciiToEnd(1);
        }
    }
}
