/*
 * Event data that carries one ReplyBase result, read-only after construction, together with the
 * handler delegate for outgoing-message results.
 */
using System;
using OutgoingMessages;

namespace OutgoingArgs
{
    class ResultEventArgs : EventArgs
    {

        ReplyBase data;
        public ResultEventArgs(ReplyBase data)
        {
            this.Result = data;
        }

        public ReplyBase Result { get => data; private set => data = value; }
    }
}
namespace OutgoingArgs
{
    delegate void OutgoingMessageEventHandler(object sender, ResultEventArgs e);
}
