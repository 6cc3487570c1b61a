/*
 * A growable byte array. Write appends bytes to the end and Skip drops bytes from the front, and
 * each call reallocates the array so Data holds exactly the current bytes.
 */
namespace Buffering
{
    internal class ByteBuffer
    {
        private byte[] buffer;
        public byte[] Data                    { get { return this.buffer; } }

        public ByteBuffer()
        {
            this.buffer = new byte[0];
        }

        public void Write(byte[] data, int length)
        {
            int oldLen = this.buffer.Length;
            System.Array.Resize<byte>(ref this.buffer, this.buffer.Length + length);
            System.Array.Copy(data, 0, this.buffer, oldLen, length);
        }
     
        public void Skip(int length)
        {
            // If length is larger than the held count, this size is negative and the allocation
            // throws.
            byte[] copy = new byte[this.buffer.Length - length];
            System.Array.Copy(this.buffer, length, copy, 0, copy.Length);
            this.buffer = copy;
        }
        
    }
}
