/*
 * Outgoing order message created with message type 36, sharing the inherited order field setters.
 */
using FixMessages;

namespace OrderEntryMessages
{
    internal class OrderEntryMessage : FixOrderMessage
    {
        public OrderEntryMessage()
            : base(36u)
        {
        }
    }
}
