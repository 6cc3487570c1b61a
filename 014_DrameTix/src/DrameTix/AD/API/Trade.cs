/*
 * Holds one trade record as mutable fields, each exposed through a public property whose name
 * differs from its field, mixing names like trd_no with ones like BuySell. No property checks,
 * converts or derives anything: a getter returns exactly what the last setter stored. Fields never
 * set keep their defaults, so numbers read 0, strings read null and dates read DateTime.MinValue.
 */
using System;

namespace DrameTix.AD.API
{
	/// <summary>
	/// Declared internal, so only code in this assembly can use it; it has just the implicit
	/// parameterless constructor, so callers fill it property by property.
	/// </summary>
	internal class Trade
	{
		private int tradeNumber;
		
		private int orderNumber;
		
		private string accountCode;
		
		private string tradingSystemNumber;
		
		private string tradeTypeCode;
		
		private string buySell;
		
		private int quantity;
		
		private double tradePrice;
		
		private double tradingSystemTax;
		
		private double accruedInterest;
		
		private DateTime tradingSystemTime;
		
		private string tradeComments;
		
		private string tradePortfolio;
		
		private string paperCode;
		
		private string placeCode;
		
		private DateTime settlementDate;
		
		private string settled;
		
		private double bankTax;
		
		private double depositoryTax;
		
		private DateTime lastUpdate;
		
		private string priceCurrency;
		
		private string nonExchange;
		
		private double commission;
		
		private double tradeFee;
		
		private double netValue;
		
		private double tradeVolume;
		
		private double profitLoss;
		
		private int tradeTreaty;
		
		private int paperNumber;
		
		private string firmCode;
		
		private double moneyRest;
		
		private int paperRest;
		
		/// <summary>
		/// Every property below follows this pattern, a getter and setter over one private field
		/// with no validation, so negative or out-of-range values are stored as given.
		/// </summary>
		public int trd_no
		{
			get { return tradeNumber; }
			set { tradeNumber = value; }
		}
		
		public int ord_no
		{
			get { return orderNumber; }
			set { orderNumber = value; }
		}
		
		public string acc_code
		{
			get { return accountCode; }
			set { accountCode = value; }
		}
		
		public string ts_no
		{
			get { return tradingSystemNumber; }
			set { tradingSystemNumber = value; }
		}
		
		public string trd_type_code
		{
			get { return tradeTypeCode; }
			set { tradeTypeCode = value; }
		}
		
		/// <summary>
		/// BuySell accepts any string, including null or empty; nothing here limits it to a fixed
		/// set of codes.
		/// </summary>
		public string BuySell
		{
			get { return buySell; }
			set { buySell = value; }
		}
		
		public int qty
		{
			get { return quantity; }
			set { quantity = value; }
		}
		
		public double price
		{
			get { return tradePrice; }
			set { tradePrice = value; }
		}
		
		public double ts_tax
		{
			get { return tradingSystemTax; }
			set { tradingSystemTax = value; }
		}
		
		public double AccruedInterest
		{
			get { return accruedInterest; }
			set { accruedInterest = value; }
		}
		
		public DateTime ts_time
		{
			get { return tradingSystemTime; }
			set { tradingSystemTime = value; }
		}
		
		public string comments
		{
			get { return tradeComments; }
			set { tradeComments = value; }
		}
		
		public string portfolio
		{
			get { return tradePortfolio; }
			set { tradePortfolio = value; }
		}
		
		public string p_code
		{
			get { return paperCode; }
			set { paperCode = value; }
		}
		
		public string place_code
		{
			get { return placeCode; }
			set { placeCode = value; }
		}
		
		/// <summary>
		/// Dates are kept as given, including their DateTime Kind; an unset date reads as
		/// DateTime.MinValue rather than null, so callers cannot tell it apart from that value.
		/// </summary>
		public DateTime settlement_date
		{
			get { return settlementDate; }
			set { settlementDate = value; }
		}
		
		/// <summary>
		/// settlemented reads and writes the field settled, which is a string rather than a bool,
		/// so any text is kept as is.
		/// </summary>
		public string settlemented
		{
			get { return settled; }
			set { settled = value; }
		}
		
		public double bank_tax
		{
			get { return bankTax; }
			set { bankTax = value; }
		}
		
		public double depo_tax
		{
			get { return depositoryTax; }
			set { depositoryTax = value; }
		}
		
		public DateTime i_last_update
		{
			get { return lastUpdate; }
			set { lastUpdate = value; }
		}
		
		public string price_curr
		{
			get { return priceCurrency; }
			set { priceCurrency = value; }
		}
		
		public string non_exch
		{
			get { return nonExchange; }
			set { nonExchange = value; }
		}
		
		public double comiss
		{
			get { return commission; }
			set { commission = value; }
		}
		
		public double fee
		{
			get { return tradeFee; }
			set { tradeFee = value; }
		}
		
		/// <summary>
		/// net_value, volume and ProfitLoss are stored values, not recalculated when qty, price or
		/// fees change, so they stay consistent only if the caller sets them together.
		/// </summary>
		public double net_value
		{
			get { return netValue; }
			set { netValue = value; }
		}
		
		public double volume
		{
			get { return tradeVolume; }
			set { tradeVolume = value; }
		}
		
		public double ProfitLoss
		{
			get { return profitLoss; }
			set { profitLoss = value; }
		}
		
		public int treaty
		{
			get { return tradeTreaty; }
			set { tradeTreaty = value; }
		}
		
		public int paper_no
		{
			get { return paperNumber; }
			set { paperNumber = value; }
		}
		
		public string firm_code
		{
			get { return firmCode; }
			set { firmCode = value; }
		}
		
		public double money_rest
		{
			get { return moneyRest; }
			set { moneyRest = value; }
		}
		
		public int paper_rest
		{
			get { return paperRest; }
			set { paperRest = value; }
		}
	}
}
