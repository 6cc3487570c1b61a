/*
 * Reply wrapper for message type 101, exposing the inherited order id.
 */
using ReplyMessages;

namespace OrderAcceptedReplies
{
    internal class OrderAcceptedReply : OrderReplyBase
    {
        public OrderAcceptedReply()
            : base(101u)
        {
        }
    }
}
