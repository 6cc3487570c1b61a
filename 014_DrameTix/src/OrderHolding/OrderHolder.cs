/*
 * Holds one Order, set once in the constructor and exposed read-only through GetOrder.
 */
using DrameTix.AD.API;
using FlagMessages;

namespace OrderHolding
{
	internal class OrderHolder : FlagHolder
	{
		private Order order;

		public Order GetOrder()
		{
			return order;
		}

		private void SetOrder(Order value)
		{
			order = value;
		}

		public OrderHolder(Order order)
		{
			SetOrder(order);
		}
	}
}
