/*
 * Holds one broker account as plain data. The account gathers field, order and position records
 * through its Add methods and hands them out through Get methods. Each Get call returns a new
 * array built from a private list, so changing that array leaves the account as it was; the
 * records in it are still the same objects. Orders and positions keep their own name/value custom
 * fields the same way. BrokerInfoEventArgs only carries a BrokerInfo to an event handler.
 */
using System;
using System.Collections.Generic;

namespace DrameTix.QuantRouterLib.Data
{
	/// <summary>
	/// One account of a broker as the router reports it: its fields, open orders and positions.
	/// </summary>
	public class BrokerAccount
	{
		/// <summary>
		/// Entries keep the order they were added in, and a name added twice gives two entries.
		/// </summary>
		private List<BrokerAccountField> fields = new List<BrokerAccountField>();
		private List<BrokerOrder> orders = new List<BrokerOrder>();
		private List<BrokerPosition> positions = new List<BrokerPosition>();

		/// <summary>
		/// Name can be set only here; BuyingPower starts at 0 until a caller sets it.
		/// </summary>
		public BrokerAccount(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public double BuyingPower { get; set; }

		public BrokerAccountField[] GetFields()
		{
			return this.fields.ToArray();
		}

		public BrokerOrder[] GetOrders()
		{
			return this.orders.ToArray();
		}

		public BrokerPosition[] GetPositions()
		{
			return this.positions.ToArray();
		}

		/// <summary>
		/// Builds the record from its three parts, with no check against fields already present.
		/// </summary>
		public void AddField(string name, string currency, string value)
		{
			this.fields.Add(new BrokerAccountField(name, currency, value));
		}

		public void AddOrder(BrokerOrder order)
		{
			this.orders.Add(order);
		}

		public void AddPosition(BrokerPosition position)
		{
			this.positions.Add(position);
		}
	}

	/// <summary>
	/// An open order; OrdStatus, OrdType and Side hold FIX codes.
	/// </summary>
	public class BrokerOrder
	{
		private List<BrokerOrderField> customFields = new List<BrokerOrderField>();

		public BrokerOrder()
		{
			// The chained assignment makes all five strings empty, never null, until a caller sets
			// them; the numbers start at 0 and the FIX code chars at '\0'.
			this.Currency = this.OrderID = this.SecurityExchange = this.SecurityType = this.Symbol = string.Empty;
		}

		public string Currency { get; set; }

		public string OrderID { get; set; }

		public double OrderQty { get; set; }

		public char OrdStatus { get; set; }

		public char OrdType { get; set; }

		public double Price { get; set; }

		public string SecurityExchange { get; set; }

		public string SecurityType { get; set; }

		public char Side { get; set; }

		public double StopPx { get; set; }

		public string Symbol { get; set; }

		public BrokerOrderField[] GetCustomFields()
		{
			return this.customFields.ToArray();
		}

		public void AddCustomField(string name, string value)
		{
			this.customFields.Add(new BrokerOrderField(name, value));
		}
	}

	/// <summary>
	/// A position; PutOrCall holds the FIX code (0 put, 1 call).
	/// </summary>
	public class BrokerPosition
	{
		private List<BrokerPositionField> customFields = new List<BrokerPositionField>();

		public BrokerPosition()
		{
			// The four strings start empty. MaturityDate starts at DateTime.MinValue, and
			// PutOrCall at 0, which is the put code.
			this.Currency = this.SecurityExchange = this.SecurityType = this.Symbol = string.Empty;
		}

		public string Currency { get; set; }

		public double LongQty { get; set; }

		public DateTime MaturityDate { get; set; }

		public int PutOrCall { get; set; }

		public double Qty { get; set; }

		public string SecurityExchange { get; set; }

		public string SecurityType { get; set; }

		public double ShortQty { get; set; }

		public double Strike { get; set; }

		public string Symbol { get; set; }

		public BrokerPositionField[] GetCustomFields()
		{
			return this.customFields.ToArray();
		}

		public void AddCustomField(string name, string value)
		{
			this.customFields.Add(new BrokerPositionField(name, value));
		}
	}

	public class BrokerInfoEventArgs : EventArgs
	{
		/// <summary>
		/// The BrokerInfo is stored as given and can't be replaced later.
		/// </summary>
		public BrokerInfoEventArgs(BrokerInfo brokerInfo)
		{
			this.BrokerInfo = brokerInfo;
		}

		public BrokerInfo BrokerInfo { get; private set; }
	}
}
