/*
 * A variant of the order-id reply with message type id 105; it adds no fields of its own.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using OrderIdReplies;

namespace OrderIdAcks
{
	internal class OrderIdAck : OrderIdReply
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderIdAck() : base(105u)
		{
		}
	}
}
