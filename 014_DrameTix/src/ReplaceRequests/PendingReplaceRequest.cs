/*
 * Pairs an order with an OrderCancelReplaceRequest: the base holder gets the request's OrigClOrdID
 * as its text, and the request itself is kept for GetReplaceRequest.
 */
using DrameTix.FIX;
using NewOrderTexts;

namespace ReplaceRequests
{
	internal class PendingReplaceRequest : NewOrderTextHolder
	{
		private OrderCancelReplaceRequest replaceRequest;

		/// <summary>
		/// The text is the replaced order's ClOrdID.
		/// </summary>
		public PendingReplaceRequest(NewOrderSingle order, OrderCancelReplaceRequest replaceRequest)
			: base(order, replaceRequest.OrigClOrdID)
		{
			SetReplaceRequest(replaceRequest);
		}

		public OrderCancelReplaceRequest GetReplaceRequest()
		{
			return replaceRequest;
		}

		private void SetReplaceRequest(OrderCancelReplaceRequest value)
		{
			replaceRequest = value;
		}
	}
}
