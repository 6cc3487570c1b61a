/*
 * Builds the 33-byte wire form of one market-data identifier, which NICreateTopicMessage copies in
 * sequence after its fixed fields. The form is a three-digit zero-padded type followed by a
 * 30-character space-padded identifier.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class MarketDataObjects
    {
        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 totalLen = 33;
        public const Int32 mktDataTypeLen = 3;
        public const Int32 idValueLen = 30;

        public const Int32 mktDataTypePos = 0;
        public const Int32 idValuePos = mktDataTypePos + mktDataTypeLen;
        
        /// <summary>
        /// The market data type of the idValue member.
        /// </summary>
        public Int32 MKTDataType { get; set; }
        /// <summary>
        /// MarketDataIdentifier value.
        /// </summary>
        public String IDValue { get; set; }

        public MarketDataObjects(Int32 mktDataType, String idValue)
        {
            this.MKTDataType = mktDataType;
            this.IDValue = idValue;
        }

        public byte[] GetBytes()
        {
            // set the array size
            int resultSize = totalLen;
            byte[] result = new byte[resultSize];

            // fill in the fields
            byte[] helpMKTDataTypeString = System.Text.Encoding.ASCII.GetBytes(this.MKTDataType.ToString().PadLeft(mktDataTypeLen, '0'));
            // ASCII encoding writes any non-ASCII character as '?', so each character still takes
            // exactly one byte.
            byte[] helpIDValueString = System.Text.Encoding.ASCII.GetBytes(this.IDValue.ToString().PadRight(idValueLen, ' '));

            System.Buffer.BlockCopy(helpMKTDataTypeString, 0, result, 0, mktDataTypeLen);
            System.Buffer.BlockCopy(helpIDValueString, 0, result, mktDataTypeLen, idValueLen);

            return result;
        }
    }
}
