/*
 * Reply wrapper for message type 109, exposing the inherited order id.
 */
using ReplyMessages;

namespace StatusMessages
{
    internal class StatusReplyMessage : OrderReplyBase
    {
        public StatusReplyMessage()
            : base(109u)
        {
        }
    }
}
