/*
 * Tracks fills of one order: quantity moves from remaining to filled on each ApplyFill, and the
 * average price is re-weighted by quantity.
 */
using DrameTix.FIX;

namespace App.Orders
{
	class OrderTracker
	{
		private NewOrderSingle order;
		private double avgPx;
		private int leavesQty;
		private int cumQty;

		public OrderTracker(NewOrderSingle o)
		{
			order = o;
			avgPx = 0.0;
			leavesQty = (int)o.OrderQty;
			cumQty = 0;
		}

		public NewOrderSingle Order()
		{
			return order;
		}

		public double AveragePrice()
		{
			return avgPx;
		}

		public int RemainingQty()
		{
			return leavesQty;
		}

		public int FilledQty()
		{
			return cumQty;
		}
		
		public void ApplyFill(double price, int qty)
		{
			// Weighted average, e.g. 100 filled at 10.0, then 50 at 13.0 gives (1000 + 650) / 150
			// = 11.0.
			avgPx = (avgPx * cumQty + price * qty) / (double)(cumQty + qty);
			leavesQty -= qty;
			cumQty += qty;
		}
	}
}
