/*
 * Reads one fixed 22-byte version 1 TAQ trade record by its 1-based number and exposes its time,
 * price and size; the other fields are read only to consume the record.
 */
#region Using directives
using System.IO;
#endregion

namespace TaqTradeRecords
{
    internal class TradeRecordV1 : DrameTix.Shared.Data.Import.TAQ.ITradeRecord
    {
        private int	time;
        private int price;
        private int size;
        private int reserved;
        private short corr;
        private short type;
        private byte skip1;
        private byte skip2;

        internal TradeRecordV1(BinaryReader r, int recno)
        { 
            // Record 1 starts at offset 0 and record 3 at offset 44.
            r.BaseStream.Position = (recno - 1) * 22;
        
            time	= r.ReadInt32();
            price	= r.ReadInt32();
            size	= r.ReadInt32();
            reserved	= r.ReadInt32();
            corr	= r.ReadInt16();
            type	= r.ReadInt16();
            skip1	= r.ReadByte();
            skip2	= r.ReadByte();
        }

        public int Time
        {
            get	{ return time; }
        }

        public double Price
        {
            // The stored price is scaled by 100000: 925000 yields 9.25.
            get	{ return (float)price / 100000d; }
        }

        public int Size
        {
            get	{ return size; }
        }
    }
}
