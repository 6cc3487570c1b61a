/*
 * Collects received bytes and splits them into delimiter-terminated messages, keeping any
 * unterminated tail for later reads. TcpLineClient calls Append with each chunk it receives, then
 * ExtractMessages with byte 10.
 */
using System;
using System.Collections.Generic;

namespace Framing
{
    class MessageBuffer
    {
        private byte[] buffer;

        public MessageBuffer()
        {
            buffer = new byte[0];
        }

        public void Append(byte[] data, int count)
        {
            int num = buffer.Length;
            // The buffer grows by exactly count bytes, and only the first count bytes of data are
            // copied, so a larger receive array is fine.
            Array.Resize<byte>(ref buffer, buffer.Length + count);
            Array.Copy((Array)data, 0, (Array)buffer, num, count);
        }

        public IEnumerable<byte[]> ExtractMessages(byte delimiter)
        {
            var list = new List<byte[]>();
            int startIndex = 0;

            for (int i = 0; i < buffer.Length; i++)
            {
                if (buffer[i] == delimiter)
                {
                    // Each message excludes its delimiter, and two delimiters in a row yield an
                    // empty array.
                    byte[] array = new byte[i - startIndex];
                    Array.Copy((Array)buffer, startIndex, (Array)array, 0, array.Length);
                    list.Add(array);
                    startIndex = i + 1;
                }
            }

            // When no delimiter was found, the buffer stays unchanged. Otherwise only the bytes
            // after the last delimiter are kept, e.g. {1,2,10,3} returns {1,2} and keeps {3}.
            if (startIndex > 0)
            {
                byte[] dst = new byte[buffer.Length - startIndex];
                Array.Copy((Array)buffer, startIndex, (Array)dst, 0, dst.Length);
                buffer = dst;
            }

            return list;
        }
    }
}
