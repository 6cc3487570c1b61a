/*
 * Mutable holder for four string properties (symbol, instrument type, exchange and currency), each
 * backed by a private field that can be reassigned after construction.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class Instrument
	{
		private string symbol;

		private string instrumentType;

		private string exchange;

		private string currency;

		public string Symbol
		{
			get
			{
				return symbol;
			}
			set
			{
				symbol = value;
			}
		}

		public string InstrumentType
		{
			get
			{
				return instrumentType;
			}
			set
			{
				instrumentType = value;
			}
		}

		public string Exchange
		{
			get
			{
				return exchange;
			}
			set
			{
				exchange = value;
			}
		}

		public string Currency
		{
			get
			{
				return currency;
			}
			set
			{
				currency = value;
			}
		}

		/// <summary>
		/// Sets every property to an empty string, so a new instance never reads null, although the
		/// setters still accept null later.
		/// </summary>
		public Instrument()
		{
			this.Symbol = string.Empty;
			this.InstrumentType = string.Empty;
			this.Exchange = string.Empty;
			this.Currency = string.Empty;
		}
	}
}
