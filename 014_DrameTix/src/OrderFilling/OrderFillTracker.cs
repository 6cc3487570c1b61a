/*
 * Tracks fill progress for one order on top of its base holder. The constructor records account
 * and venue and starts with zero volume and the order's full quantity outstanding. ApplyFill then
 * folds each execution into a volume-weighted average price and reduces the remaining quantity.
 */
using DrameTix.FIX;
using NewOrderHolding;

namespace OrderFilling
{
	internal class OrderFillTracker : OrderHolder
	{
		private int cumulativeQty;

		private string account;

		private string venue;

		private double averagePrice;

		private double totalVolume;

		private double leavesQty;

		public int GetCumulativeQty()
		{
			return cumulativeQty;
		}

		public void SetCumulativeQty(int value)
		{
			cumulativeQty = value;
		}

		public string GetAccount()
		{
			return account;
		}

		private void SetAccount(string value)
		{
			account = value;
		}

		public string GetVenue()
		{
			return venue;
		}

		private void SetVenue(string value)
		{
			venue = value;
		}

		public double GetAveragePrice()
		{
			return averagePrice;
		}

		public void SetAveragePrice(double value)
		{
			averagePrice = value;
		}

		public double GetTotalVolume()
		{
			return totalVolume;
		}

		public void SetTotalVolume(double value)
		{
			totalVolume = value;
		}

		public double GetLeavesQty()
		{
			return leavesQty;
		}

		public void SetLeavesQty(double value)
		{
			leavesQty = value;
		}

		public OrderFillTracker(NewOrderSingle order, string account, string venue)
			: base(order)
		{
			SetAccount(account);
			SetVenue(venue);
			SetCumulativeQty(0);
			SetAveragePrice(0.0);
			SetTotalVolume(0.0);
			// The cast throws InvalidCastException unless the order is a FIXNewOrderSingle.
			SetLeavesQty(((FIXNewOrderSingle)order).OrderQty);
		}

		public void ApplyFill(double price, double quantity)
		{
			// This must run before the volume update because it needs the old total; e.g. average
			// 10 over 100, then a fill of 50 at 20 gives (1000 + 1000) / 150 = 13.33.
			SetAveragePrice((GetAveragePrice() * GetTotalVolume() + price * quantity) / (GetTotalVolume() + quantity));
			SetTotalVolume(GetTotalVolume() + quantity);
			SetLeavesQty(GetLeavesQty() - quantity);
		}
	}
}
