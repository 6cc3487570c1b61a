/*
 * Event data that carries one ErrorInfo, read-only after construction, together with the matching
 * handler delegate.
 */
using System;
using ErrorDetails;

namespace ErrorArgs
{
    class ErrorEventArgs : EventArgs
    {

        ErrorInfo error;
        public ErrorEventArgs(ErrorInfo error)
        {
            this.Error = error;
        }

        public ErrorInfo Error { get => error; private set => error = value; }
    }
}
namespace ErrorArgs
{
    delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
