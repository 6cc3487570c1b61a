/*
 * Response message that keeps whatever message type it is given, with no typed fields.
 */
using ResponseMessages;

namespace GenericMessages
{
    internal class GenericMessage : ResponseMessage
    {
        public GenericMessage(uint messageType)
            : base(messageType)
        {
        }
    }
}
