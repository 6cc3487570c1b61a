namespace ExtendedPackets
{
    /// <summary>
    /// Layout of the login: user name 1 to 6, password 7 to 16 and the first sequence number the
    /// provider asks for, 17 to 26.
    /// </summary>
    internal abstract class ExtendedPacketBase : Packets.Packet
    {
        protected ExtendedPacketBase(byte tag) : base(tag, 27)
        {
        }

        public void SetTitle(string value)
        {
            WriteAsciiPadded(1, 6, value);
        }

        public void SetSubject(string value)
        {
            WriteAsciiPadded(7, 10, value);
        }

        public void SetRevision(int value)
        {
            WriteIntLeftPadded(17, 10, value);
        }
    }
}
