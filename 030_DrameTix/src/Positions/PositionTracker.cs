/*
 * Keeps per-instrument buy and sell totals built from fills, keyed by instrument key, plus a list
 * of order records in the order they were added. ApplyFill creates a position on the first fill
 * for an instrument and adds later fills to it. GetPositions and GetOrders return array copies, so
 * callers cannot change the tracker's collections through them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Positions
{
	internal class PositionTracker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PositionTracker(string name)
		{
			this.SetName(name);
			this.positions = new Dictionary<TradingTechnologies.TTAPI.InstrumentKey, InstrumentPosition>();
			this.orders = new List<OrderRecord>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName()
		{
			return this.name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetName(string value)
		{
			this.name = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InstrumentPosition[] GetPositions()
		{
			// The array follows the dictionary's enumeration order, which is not defined, so
			// callers should not rely on the order of positions.
			return new List<InstrumentPosition>(this.positions.Values).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderRecord[] GetOrders()
		{
			return this.orders.ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyFill(TradingTechnologies.TTAPI.Fill fill)
		{
			InstrumentPosition position;
			if (!this.positions.TryGetValue(fill.InstrumentKey, out position))
			{
				// The first fill's instrument details seed the position, and later fills for the
				// same key reuse it.
				position = new InstrumentPosition(fill.InstrumentDetails);
				this.positions.Add(fill.InstrumentKey, position);
			}
			// Buy and sell totals accumulate separately and are not netted here; a fill with any
			// other BuySell value is ignored. For example, Buy 5 then Sell 3 leaves 5 bought and 3
			// sold.
			switch (fill.BuySell)
			{
			case TradingTechnologies.TTAPI.BuySell.Buy:
				position.SetBuyQuantity(position.GetBuyQuantity() + fill.Quantity.ToInt());
				return;
			case TradingTechnologies.TTAPI.BuySell.Sell:
				position.SetSellQuantity(position.GetSellQuantity() + fill.Quantity.ToInt());
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddOrder(TradingTechnologies.TTAPI.Order order)
		{
			this.orders.Add(new OrderRecord(order));
		}

		private Dictionary<TradingTechnologies.TTAPI.InstrumentKey, InstrumentPosition> positions;

		private List<OrderRecord> orders;

		private string name;
	}
}
