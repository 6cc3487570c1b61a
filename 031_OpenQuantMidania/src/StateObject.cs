/*
 * Holds the receive state for one socket: the socket, a fixed 4095-byte buffer and the number of
 * bytes filled. GetData copies out just the first bytesRead bytes.
 */
using System;
using System.Net.Sockets;

namespace OpenQuant.Midania
{
    public class StateObject
    {
        public const int size = 4095;

        public Socket socket;

        public int bytesRead;

        public byte[] buffer;

        public StateObject()
        {
            socket = null;
            bytesRead = 0;
            buffer = new byte[StateObject.size];
        }

        public StateObject(Socket socket)
        {
            this.socket = socket;
            bytesRead = 0;
            buffer = new byte[StateObject.size];
        }

        /// <summary>
        /// bytesRead must stay within 0 to 4095, or the array allocation or BlockCopy throws.
        /// </summary>
        public byte[] GetData()
        {
            byte[] data = new byte[bytesRead];
            Buffer.BlockCopy(buffer, 0, data, 0, bytesRead);
            return data;
        }
    }
}
