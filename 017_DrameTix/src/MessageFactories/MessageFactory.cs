/*
 * Converts between gateway payloads and typed message wrappers. CreateMessage builds an outgoing
 * payload by name and wraps it. ParseMessage reads the numeric type field of an incoming payload,
 * picks a matching reply class, and falls back to GenericMessage for unknown types. In both
 * directions the wrapper holds the payload, and its properties read from or write to that payload.
 */
using P2ClientGateMTA;
using ResponseMessages;

namespace MessageFactories
{
    internal class MessageFactory
    {
        /// <summary>
        /// T must have a parameterless constructor. The payload is created by the gateway factory
        /// from the given name before it is attached to the new wrapper.
        /// </summary>
        public static T CreateMessage<T>(CP2BLMessageFactory factory, string name) where T : RoutedMessages.RoutedMessage, new()
        {
            CP2BLMessage payload = ((IP2BLMessageFactory)factory).CreateMessageByName(name);
            T message = new T();
            ((GatewayMessages.GatewayMessageBase)message).SetPayload(payload);
            return message;
        }

        public static ResponseMessage ParseMessage(CP2BLMessage message)
        {
            // The message type is read from the payload's own field, not passed in by the caller.
            uint messageType = (uint)((IP2BLMessage)message).get_Field(Lookup.StringTable.Get(2496));
            ResponseMessage reply = null;
            uint type = messageType;
            // For example, type 109 yields a StatusReplyMessage, while an unlisted type such as 41
            // yields GenericMessage(41), which still carries the type.
            switch (type)
            {
                case 101u:
                    {
                        reply = new OrderAcceptedReplies.OrderAcceptedReply();
                        break;
                    }
                case 102u:
                    {
                        reply = new AmountResponses.AmountResponse();
                        break;
                    }
                case 105u:
                    {
                        reply = new OrderIdAcks.OrderIdAck();
                        break;
                    }
                case 109u:
                    {
                        reply = new StatusMessages.StatusReplyMessage();
                        break;
                    }
                case 110u:
                    {
                        reply = new AmountNotices.AmountNotice();
                        break;
                    }
                case 113u:
                    {
                        reply = new OrderIdConfirms.OrderIdConfirm();
                        break;
                    }
                default:
                    {
                        reply = new GenericMessages.GenericMessage(messageType);
                        break;
                    }
            }
            // The payload is attached after the class is chosen, so every reply reads its fields
            // from the original incoming message.
            reply.SetPayload(message);
            return reply;
        }
    }
}
