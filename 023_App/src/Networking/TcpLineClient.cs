using System;
using System.Linq;
using System.Net.Sockets;

namespace Networking
{
    /// <summary>
    /// 用于数据的传输
    /// </summary>
    class TcpLineClient
    {
        private Socket socket;
        private Framing.MessageBuffer messageBuffer = new Framing.MessageBuffer();

        public event EventHandler<Events.ErrorEventArgs> ErrorOccurred;
        public event EventHandler<PacketEvents.PacketEventArgs> MessageReceived;
        public event EventHandler<PacketEvents.PacketEventArgs> MessageSent;

        public TcpLineClient()
        {
            socket = null;
        }

        /// <summary>
        /// 和指定的IP地址和端口进行连接
        /// </summary>
        /// <param name="host">IP地址</param>
        /// <param name="port">端口</param>
        public void Connect(string host, int port)
        {
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Disables Nagle so short line packets go out without waiting to be coalesced.
                socket.NoDelay = true;
                socket.Connect(host, port);
                // Receiving starts only after a successful connect; on failure the socket is reset
                // to null and ErrorOccurred is raised instead of throwing.
                StartReceive();
            }
            catch (Exception ex)
            {
                socket = null;
                RaiseError(ex);
            }
        }

        /// <summary>
        /// 断开socket连接
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (socket != null)
                {
                    socket.Disconnect(false);
                }
            }
            catch (Exception ex)
            {
                RaiseError(ex);
            }
            finally
            {
                // The socket is dropped even if Disconnect threw, so a later Send fails and raises
                // an error rather than reusing it.
                socket = null;
            }
        }

        /// <summary>
        /// 发送数据包到服务器终端
        /// </summary>
        /// <param name="packet">数据包</param>
        public void Send(Packets.Packet packet)
        {
            try
            {
                if (MessageSent != null)
                {
                    // MessageSent fires before the bytes are written, so it is raised even when
                    // the send then fails.
                    MessageSent(this, new PacketEvents.PacketEventArgs(packet));
                }
                byte[] array = new byte[packet.GetData().Length + 1];
                Array.Copy(packet.GetData(), array, packet.GetData().Length);
                // Appends a newline (10), the same delimiter ReceiveCallback splits on.
                array[array.Length - 1] = 10;
                socket.Send(array);
            }
            catch (Exception ex)
            {
                RaiseError(ex);
                // Any send failure also tears down the connection.
                Disconnect();
            }
        }

        /// <summary>
        /// 异步接受网络报文中的数据
        /// </summary>
        private void StartReceive()
        {
            if (socket != null)
            {
                // A fresh 1024-byte buffer is passed as AsyncState so the callback can read the
                // bytes it received.
                byte[] array = new byte[1024];
                // async receive; the callback is told the socket it was started on
                Socket receiving = socket;
                receiving.BeginReceive(array, 0, array.Length, SocketFlags.None, delegate (IAsyncResult result) { ReceiveCallback(receiving, result); }, array);
            }
        }

        /// <summary>
        /// 收到数据使执行回调函数
        /// </summary>
        /// <param name="result">异步调用状态</param>
        private void ReceiveCallback(Socket receiving, IAsyncResult result)
        {
            try
            {
                // get received bytes length
                int num = receiving.EndReceive(result);
                // A zero-byte read means the peer closed; no further receive is posted and no
                // event is raised. The same goes for a socket that Disconnect has dropped, so it
                // touches no later connection.
                if (num > 0 && receiving == socket)
                {
                    // get the data received
                    // 获取接收数据
                    byte[] array = (byte[])result.AsyncState;
                    // 添加到类似缓存区
                    messageBuffer.Append(array, num);
                    // 如果数据不完整，则继续接收
                    foreach (byte[] bytes in messageBuffer.ExtractMessages(10))
                    {
                        // Each message is handled on the receive callback thread, so
                        // MessageReceived handlers run there too.
                        Packets.Packet packet = PacketFactories.PacketFactory.CreatePacket(bytes);
                        // 否则触发接收的数据
                        if (MessageReceived != null)
                        {
                            MessageReceived(this, new PacketEvents.PacketEventArgs(packet));
                        }
                    }
                    // The next receive is posted only after all complete messages are dispatched,
                    // keeping message order.
                    StartReceive();
                }
            }
            catch (Exception ex)
            {
                // An exception ends the receive loop because StartReceive is not called again.
                // Only the current socket's errors are raised.
                if (receiving == socket)
                {
                    RaiseError(ex);
                }
            }
        }

        /// <summary>
        /// 触发错误事件
        /// </summary>
        /// <param name="exception">异常</param>
        private void RaiseError(Exception exception)
        {
            if (ErrorOccurred != null)
            {
                ErrorOccurred(this, new Events.ErrorEventArgs(new ErrorModel.ErrorInfo(exception)));
            }
        }
    }
}
