/*
 * A variant of the order-id reply with message type id 113; it adds no fields of its own.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using OrderIdReplies;

namespace OrderIdConfirms
{
	internal class OrderIdConfirm : OrderIdReply
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderIdConfirm() : base(113u)
		{
		}
	}
}
