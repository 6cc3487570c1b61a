/*
 * A routed order-id message built with message type id 42; it adds no fields or behaviour.
 */
using System.Runtime.CompilerServices;
using OrderIdMessages;
using KeyModels;

namespace OrderIdRequests
{
	internal class OrderIdRequest : OrderIdMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderIdRequest() : base(42u)
		{
		}
	}
}
