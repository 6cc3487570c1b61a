/*
 * Base class that keeps one NewOrderSingle passed to its protected constructor; the private setter
 * means the order is fixed once the object exists.
 */
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace NewOrderHolding
{
	internal class OrderHolder
	{
		private NewOrderSingle order;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected OrderHolder(NewOrderSingle order)
		{
			this.SetOrder(order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewOrderSingle GetOrder()
		{
			return this.order;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetOrder(NewOrderSingle order)
		{
			this.order = order;
		}
	}
}
