// The accept loop of the stand-in servers that serve each client on a thread of its own
// (KibotServer, LightspeedServer, QuantRouterServer): each of their projects links this file.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs
{
    public abstract class TcpServer
    {
        private readonly TcpListener listener;

        protected TcpServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>
        /// Serves one client until it goes away.
        /// </summary>
        protected abstract void Serve(TcpClient client);

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
