using System;
using FixedWidthRecords;

namespace RecordPackets
{
    /// <summary>
    /// A record for the server ('U'): the tag, then the record's bytes up to its current length,
    /// so a record shortened by ShortFormat goes without its last field.
    /// </summary>
    internal class RecordPacket : Packets.Packet
    {
        public RecordPacket(FixedWidthRecord record) : base((byte)'U', 1 + record.GetLength())
        {
            Array.Copy(record.GetData(), record.GetStart(), GetData(), 1, record.GetLength());
        }
    }
}
