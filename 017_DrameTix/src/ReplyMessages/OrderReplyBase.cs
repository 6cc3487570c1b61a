/*
 * Base for incoming order replies. It passes the message type through and adds a read-only long
 * order id, read from the payload field named in the string table.
 */
using ResponseMessages;

namespace ReplyMessages
{
    internal class OrderReplyBase : ResponseMessage
    {
        protected OrderReplyBase(uint messageType)
            : base(messageType)
        {
        }

        public long order_id
        {
            get
            {
                return this.GetField<long>(Lookup.StringTable.Get(2514));
            }
        }
    }
}
