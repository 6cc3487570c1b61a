/*
 * Pairs a byte array with a separate length value. The constructor stores the array reference as
 * given, and Length does not depend on the array's own size.
 */
namespace Responses
{
    class ByteSegment
    {
        byte[] buffer;
        int length;

        public ByteSegment(byte[] buffer, int length)
        {
            this.buffer = buffer;
            this.length = length;
        }
        public byte[] Data
        {
            get
            {
                return buffer;
            }
        }
        public int Length
        {
            get
            {
                return length;
            }
        }
    }
}
