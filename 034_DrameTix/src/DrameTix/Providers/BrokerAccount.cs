/*
 * Holds one broker report of accounts as plain containers. BrokerAccount gathers
 * name/currency/value fields, orders and positions in lists filled through its Add methods, and
 * Fields, Orders and Positions return arrays of what those lists hold when read. BrokerOrder and
 * BrokerPosition are bags of settable properties, each with its own list of custom name/value
 * fields filled by AddCustomField.
 */
using System;
using System.Collections.Generic;
using DrameTix.FIX;

namespace DrameTix.Providers
{
    /// <summary>
    /// One account as the broker reports it: its fields, open orders and positions.
    /// </summary>
    public class BrokerAccount
    {
        private string name;
        /// <summary>
        /// Fields are kept in the order added, and AddField does not look for a name already there,
        /// so one name can appear twice.
        /// </summary>
        private List<BrokerAccountField> fields;
        private List<BrokerOrder> orders;
        private List<BrokerPosition> positions;

        public BrokerAccount(string name)
        {
            this.name = name;
            this.fields = new List<BrokerAccountField>();
            this.orders = new List<BrokerOrder>();
            this.positions = new List<BrokerPosition>();
        }

        public string Name
        {
            get { return name; }
        }

        public double BuyingPower { get; set; }

        public void AddField(string name, string currency, string value)
        {
            fields.Add(new BrokerAccountField(name, currency, value));
        }

        /// <summary>
        /// Same as the three-argument form with string.Empty as the currency, for a field that
        /// carries no currency.
        /// </summary>
        public void AddField(string name, string value)
        {
            AddField(name, string.Empty, value);
        }

        /// <summary>
        /// The order is kept by reference, so changes made to the BrokerOrder object later show in
        /// what Orders returns.
        /// </summary>
        public void AddOrder(BrokerOrder order)
        {
            orders.Add(order);
        }

        public void AddPosition(BrokerPosition position)
        {
            positions.Add(position);
        }

        /// <summary>
        /// ToArray builds a new array on each read, so fields added later are not in an array
        /// already taken, and changing the array doesn't change the account.
        /// </summary>
        public BrokerAccountField[] Fields
        {
            get { return fields.ToArray(); }
        }

        public BrokerOrder[] Orders
        {
            get { return orders.ToArray(); }
        }

        public BrokerPosition[] Positions
        {
            get { return positions.ToArray(); }
        }
    }

    /// <summary>
    /// An open order of an account as the broker reports it.
    /// </summary>
    public class BrokerOrder
    {
        private List<BrokerOrderField> customFields = new List<BrokerOrderField>();

        public string Symbol { get; set; }

        public string SecurityType { get; set; }

        public string SecurityExchange { get; set; }

        public string Currency { get; set; }

        public string OrderID { get; set; }

        public Side Side { get; set; }

        public OrdType OrdType { get; set; }

        public OrdStatus OrdStatus { get; set; }

        /// <summary>
        /// Price and StopPx are 0 until set, so a 0 here doesn't tell an unset price from a price
        /// of zero.
        /// </summary>
        public double Price { get; set; }

        public double StopPx { get; set; }

        public double OrderQty { get; set; }

        public void AddCustomField(string name, string value)
        {
            customFields.Add(new BrokerOrderField(name, value));
        }
    }

    /// <summary>
    /// A position of an account as the broker reports it. Qty is the net quantity.
    /// </summary>
    public class BrokerPosition
    {
        private List<BrokerPositionField> customFields = new List<BrokerPositionField>();

        public string Symbol { get; set; }

        public string SecurityType { get; set; }

        public string SecurityExchange { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// DateTime.MinValue until set, which is also what a position without a maturity keeps.
        /// </summary>
        public DateTime MaturityDate { get; set; }

        public PutOrCall PutOrCall { get; set; }

        public double Strike { get; set; }

        public double Qty { get; set; }

        public double LongQty { get; set; }

        public double ShortQty { get; set; }

        public void AddCustomField(string name, string value)
        {
            customFields.Add(new BrokerPositionField(name, value));
        }
    }
}
