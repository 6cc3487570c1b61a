using System;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Framing helpers. A framed message is SOH, a 26-byte header and the body, then ETX.
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// ACSII Start of Header.
        /// </summary>        
        public const Byte SOH = 1;

        /// <summary>
        /// ACSII End of Text.
        /// </summary> 
        public const Byte ETX = 3;

        /// <summary>
        /// Length of the header that starts every message (see HeaderMessage).
        /// </summary>
        public const Int32 headerLen = HeaderMessage.totalLen;

        /// <summary>
        /// This method gets a message and surrounds it with the begin message symbol SOH and the end message symbol ETX.
        /// </summary>
        /// <param name="input">Byte array containing the data to be modified</param>
        /// <returns>Return the serialized array</returns>
        public static Byte[] AddSeparator(byte[] input)
        {
            Int32 length = input.Length;
            Byte[] inputBuffer;

            // Two extra bytes for the SOH and ETX markers. Example: a 37-byte cancel becomes 39
            // bytes.
            inputBuffer = new Byte[length + 2];
            inputBuffer[0] = SOH;
            Buffer.BlockCopy(input, 0, inputBuffer, 1, length);
            inputBuffer[inputBuffer.Length - 1] = ETX;
            
            return inputBuffer;
        }        

        /// <summary>
        /// This method gets a message and removes the character SOH at the beginning and character ETX at the end of a message.
        /// </summary>
        /// <param name="input">Byte array containing the data to be modified</param>
        /// <returns>Return the serialized array</returns>
        public static Byte[] RemoveSeparator(byte[] input)
        {
            Int32 length = input.Length;
            Byte[] inputBuffer;
            
            // Drops the first and last byte without checking they are SOH and ETX; input shorter
            // than 2 bytes throws.
            inputBuffer = new Byte[length - 2];
            Buffer.BlockCopy(input, 1, inputBuffer, 0, length - 2 );
             
            return inputBuffer;
        }


        public static Byte[] GetHeader(byte[] input)
        {
            // Header length is fixed at 26 for every message type; input must be at least that
            // long.
            Int32 length = 26;
            Byte[] inputBuffer;
            
            inputBuffer = new Byte[length];
            Buffer.BlockCopy(input, 0, inputBuffer, 0, length);

            return inputBuffer;
        }

        public static Byte[] GetBody(byte[] input)
        {
            Int32 headeLength = 26;
            Int32 totalLen = input.Length;
            // An input shorter than 26 bytes gives a negative length and the array allocation
            // throws.
            Int32 bodyLen = totalLen - headeLength;
            Byte[] inputBuffer;

            inputBuffer = new Byte[bodyLen];
            Buffer.BlockCopy(input, headeLength, inputBuffer, 0, bodyLen);

            return inputBuffer;
        }
    }
}
