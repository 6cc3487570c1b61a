/*
 * Keeps the tracking state of one order: the original NewOrderSingle, any pending cancel or
 * replace request, a sequence number, and the average price, cumulative quantity and remaining
 * quantity. The constructor takes the price and quantities from the order's own fields, and
 * ApplyFill updates all three for each execution.
 */
using System;
using DrameTix.FIX;

namespace OrderTracking
{
	internal class OrderState
	{
		NewOrderSingle sortable_Repl_Order;
		OrderCancelRequest cancel_Repl_Order;
		OrderCancelReplaceRequest replace_Repl_Order;
		Int64 time_order;
		double price;
		Int32 amt;
		Int32 current_amt;

		public OrderState (NewOrderSingle o)
		{
			SetNewOrder (o);
			SetCancelRequest (null);
			SetReplaceRequest (null);
			SetSequenceNumber (0);
			SetAveragePrice (o.GetDoubleValue (6));							// average price
			SetCumQty ((Int32) o.GetDoubleValue (14));						// cumulative quantity
			// OrderQty is cast to Int32, so the whole order quantity starts out as remaining.
			SetLeavesQty ((Int32) o.OrderQty);								// remaining quantity
		}

		public NewOrderSingle GetNewOrder ()
		{
			return sortable_Repl_Order;
		}
		private void SetNewOrder (NewOrderSingle value)
		{
			sortable_Repl_Order = value;
		}
		public OrderCancelRequest GetCancelRequest ()
		{
			return cancel_Repl_Order;
		}
		public void SetCancelRequest (OrderCancelRequest value)
		{
			cancel_Repl_Order = value;
		}
		public OrderCancelReplaceRequest GetReplaceRequest ()
		{
			return replace_Repl_Order;
		}
		public void SetReplaceRequest (OrderCancelReplaceRequest value)
		{
			replace_Repl_Order = value;
		}
		public Int64 GetSequenceNumber ()
		{
			return time_order;
		}
		public void SetSequenceNumber (Int64 value)
		{
			time_order = value;
		}
		public double GetAveragePrice ()
		{
			return price;
		}
		private void SetAveragePrice (double value)
		{
			price = value;
		}
		public Int32 GetCumQty ()
		{
			return amt;
		}
		private void SetCumQty (Int32 value)
		{
			amt = value;
		}
		public Int32 GetLeavesQty ()
		{
			return current_amt;
		}
		public void SetLeavesQty (Int32 value)
		{
			current_amt = value;
		}

		/// <summary>
		/// Folds one execution into a volume-weighted average. For example, an average of 100 over
		/// 10 filled, plus 10 more at 110, gives (1000 + 1100) / 20 = 105; CumQty then becomes 20
		/// and LeavesQty drops by 10.
		/// </summary>
		public void ApplyFill (double fillPrice, Int32 amount)
		{
			// This reads the old CumQty, so it must run before SetCumQty changes it.
			SetAveragePrice ((GetAveragePrice () * GetCumQty () + fillPrice * amount) /
				(GetCumQty () + amount));
			SetCumQty (GetCumQty () + amount);
			SetLeavesQty (GetLeavesQty () - amount);
		}
	}
}
