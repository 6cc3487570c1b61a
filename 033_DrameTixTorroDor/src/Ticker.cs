/*
 * Plain mutable description of one instrument: its names, a type code, decimals, lot size, step,
 * expiry date and strike. It has no behaviour of its own.
 */
using System;

namespace DrameTix.TorroDor
{
	internal class Ticker
	{
		public string Symbol { get; set; }
		public string ShortName { get; set; }
		public string LongName { get; set; }
		public string Type { get; set; }
		public int Decimals { get; set; }
		public int LotSize { get; set; }
		public double Punkt { get; set; }
		public double Step { get; set; }
		public string SecExtId { get; set; }
		public string SecExchName { get; set; }
		public DateTime ExpiryDate { get; set; }
		public double DaysBeforeExpiry { get; set; }
		public double Strike { get; set; }
	}
}
