#region Using directives
using System.IO;
#endregion

/// Name                  Length  Description
///
/// time_m-j                4     Time stamp in milliseconds since midnight
/// Price-j                 8     Dollar Price * 100,000,000 (eg 9.25 = 925,000,000)
/// Shares-j                4     Trade Size
/// seqno-j                 4     Keep record of order of trades with the same Time Stamp
/// Src-j                   2     Cluster ID # or other exchange identifier
/// Cond-j                  2     Text field disclosing additional information about the quote

namespace TaqTradeRecords
{
    /// <summary>
    /// One fixed-size version 2 trade record, read with BinaryReader's little-endian layout.
    /// </summary>
    internal class TradeRecordV2 : DrameTix.Shared.Data.Import.TAQ.ITradeRecord
    {
        private int	time;
        private long price;
        private int shares; 
        private int seqno;
        private short src;
        private short cond;

        byte[] skip;
        private byte skip1;

        internal TradeRecordV2(BinaryReader r, int recno)
        { 
            // Records are a fixed 29 bytes (4+8+4+4+2+2+4+1) and recno is 1-based. Record 2 starts
            // at offset 29.
            r.BaseStream.Position = (recno - 1) * 29;

            time    = r.ReadInt32();
            price   = r.ReadInt64();
            shares  = r.ReadInt32(); 
            seqno   = r.ReadInt32();
            src     = r.ReadInt16();
            cond    = r.ReadInt16();
            // The last 5 bytes fill out the 29-byte record and are not exposed by any property.
            skip    = r.ReadBytes(4);
            skip1   = r.ReadByte();
        }

        public int Time
        {
            get	{ return time; }
        }

        public double Price
        {
            // The stored price is dollars times 100,000,000, so 925,000,000 gives 9.25.
            get	{ return (double)price / 100000000; }
        }

        public int Size
        {
            get	{ return shares; }
        }
    }
}
