/*
 * Event data that carries one received TableReply, read-only after construction, together with the
 * handler delegate that takes it.
 */
using System;
using TableReplies;

namespace Messages
{
    class MessageEventArgs : EventArgs
    {

        TableReply reply;
        public MessageEventArgs(TableReply reply)
        {
            this.Reply = reply;
        }

        public TableReply Reply { get => reply; private set => reply = value; }
    }
}
namespace Messages
{
    delegate void MessageReceivedEventHandler(object sender, MessageEventArgs e);
}
