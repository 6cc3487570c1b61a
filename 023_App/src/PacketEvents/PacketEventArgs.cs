using System;

namespace PacketEvents
{
    /// <summary>
    /// Event data for TcpLineClient.MessageReceived and MessageSent, carrying the packet.
    /// </summary>
    class PacketEventArgs : EventArgs
    {
        private Packets.Packet packet;

        public PacketEventArgs(Packets.Packet value)
        {
            packet = value;
        }

        public Packets.Packet Packet()
        {
            return packet;
        }
    }
}
