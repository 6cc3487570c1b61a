using EmptyPackets;
using FooterPackets;
using NamePackets;
using Packets;
using PayloadPackets;
using RangePackets;
using TextPackets;

namespace PacketFactories
{
    /// <summary>
    /// Makes the packet of a received line: the class of the line's tag, attached to the line's
    /// bytes. A tag the provider does not know gives a FooterPacket, and so does an empty line,
    /// whose missing tag the provider then reports as an error.
    /// </summary>
    internal static class PacketFactory
    {
        public static Packet CreatePacket(byte[] bytes)
        {
            Packet packet;
            switch (bytes.Length > 0 ? (char)bytes[0] : '\0')
            {
                case '+':
                    packet = new TextPacket();
                    break;
                case 'A':
                    packet = new RangePacket();
                    break;
                case 'J':
                    packet = new NamePacket();
                    break;
                case 'H':
                    packet = new EmptyPacket();
                    break;
                case 'S':
                    packet = new PayloadPacket();
                    break;
                default:
                    packet = new FooterPacket();
                    break;
            }
            packet.Attach(bytes, 0, bytes.Length);
            return packet;
        }
    }
}
