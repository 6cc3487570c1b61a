/*
 * A concrete order-params message built with message type id 44; it adds no fields.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using OrderParamsMessages;

namespace OrderParamsRequests
{
	internal class OrderParamsRequest : OrderParamsMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderParamsRequest() : base(44u)
		{
		}
	}
}
