/*
 * Outgoing order message created with message type 41, using the inherited order field setters
 * unchanged.
 */
using FixMessages;

namespace CancelMessages
{
    internal class CancelRequestMessage : FixOrderMessage
    {
        public CancelRequestMessage()
            : base(41u)
        {
        }
    }
}
