/*
 * Holds one order: a session key, an order id, a signed side, a price and a quantity. All five are
 * set once in the constructor through private setters and read through public getters, so they
 * cannot change after construction. No value is checked, so zero, negative or NaN inputs are
 * stored as given.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using Ordering;

namespace OrderRequests
{
	internal class OrderRequest
	{
		private KeyBase session;

		private long orderId;

		/// <summary>
		/// The side is kept exactly as it is passed in; nothing in this class gives its values a
		/// meaning.
		/// </summary>
		private sbyte side;

		private double price;

		private int quantity;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderRequest(KeyBase session, long orderId, sbyte side, double price, int quantity)
		{
			this.SetSession(session);
			this.SetOrderId(orderId);
			this.SetSide(side);
			this.SetPrice(price);
			this.SetQuantity(quantity);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyBase GetSession()
		{
			return this.session;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSession(KeyBase value)
		{
			this.session = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetOrderId()
		{
			return this.orderId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetOrderId(long value)
		{
			this.orderId = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sbyte GetSide()
		{
			return this.side;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSide(sbyte value)
		{
			this.side = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetPrice()
		{
			return this.price;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPrice(double value)
		{
			this.price = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetQuantity()
		{
			return this.quantity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetQuantity(int value)
		{
			this.quantity = value;
		}
	}
}
