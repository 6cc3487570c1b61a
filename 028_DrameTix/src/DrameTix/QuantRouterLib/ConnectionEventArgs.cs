/*
 * Event payload that carries one IConnection to handlers; the connection is set once, at
 * construction.
 */
namespace DrameTix.QuantRouterLib
{
    using System;

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(IConnection connection)
        {
            this.Connection = connection;
        }

        public IConnection Connection { get; private set; }
    }
}
