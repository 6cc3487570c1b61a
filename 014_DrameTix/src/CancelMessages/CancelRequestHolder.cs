/*
 * Pairs an order with its cancel request, passing the request's OrigClOrdID to the base as the
 * text and keeping the request in a field that is set only here.
 */
using NewOrderTexts;
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace CancelMessages
{
	internal class CancelRequestHolder : NewOrderTextHolder
	{
		private OrderCancelRequest cancelRequest;

		/// <summary>
		/// The text is the cancelled order's ClOrdID.
		/// </summary>
		public CancelRequestHolder(NewOrderSingle order, OrderCancelRequest cancelRequest)
			: base(order, cancelRequest.OrigClOrdID)
		{
			this.SetCancelRequest(cancelRequest);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderCancelRequest GetCancelRequest()
		{
			return this.cancelRequest;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCancelRequest(OrderCancelRequest cancelRequest)
		{
			this.cancelRequest = cancelRequest;
		}
	}
}
