namespace ErrorPackets
{
    /// <summary>
    /// The provider's login ('L').
    /// </summary>
    internal class ErrorPacket : ExtendedPackets.ExtendedPacketBase
    {
        public ErrorPacket() : base((byte)'L')
        {
        }
    }
}
