namespace TextPackets
{
    /// <summary>
    /// A text message from the server ('+'): the rest of the line is the text.
    /// </summary>
    internal class TextPacket : Packets.Packet
    {
        public string Text()
        {
            return ReadAsciiToEnd(1);
        }
    }
}
