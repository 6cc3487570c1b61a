/*
 * A routed order-id message built with message type id 37; it adds no fields or behaviour.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using OrderIdMessages;

namespace OrderIdNotices
{
	internal class OrderIdNotice : OrderIdMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderIdNotice() : base(37u)
		{
		}
	}
}
