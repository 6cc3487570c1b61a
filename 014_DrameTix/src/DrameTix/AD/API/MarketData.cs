/*
 * Holds the fields of one market data answer for a paper, and a filter that collects paper numbers
 * for a subscription. MarketDataFilter creates its PaperSet in the constructor and exposes it
 * read-only, so callers add or remove paper numbers through that set. The papers property rebuilds
 * a comma-separated string from the set on every read, so it always reflects the set's current
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameTix.Instruments;


namespace DrameTix.AD.API
{
	/// <summary>
	/// 	Provides support for marketdata request and answer.
	/// </summary>
	internal class MarketData
	{
		public int paper_no { get; set; }
		public double open_price { get; set; }
		public double last_price { get; set; }
		public double avg_price { get; set; }
		public double close_price { get; set; }
		public double change { get; set; }
		public double max_deal { get; set; }
		public double min_deal { get; set; }
		public double sum_qty { get; set; }
		public double sum_volume { get; set; }
		public int last_qty { get; set; }
		public int no_deal { get; set; }
		public int sell_qty { get; set; }
		public int buy_qty { get; set; }
		public double sell { get; set; }
		public double buy { get; set; }
		public string reserved_backward_cap { get; set; }
		public DateTime i_last_update { get; set; }
		public double high_bid { get; set; }
		public double low_offer { get; set; }
		public double prev_price { get; set; }
		public double yield { get; set; }
		public double avg_yield { get; set; }
		public double close_yield { get; set; }
		public double price2prev_avg { get; set; }
		public int buy_sqty { get; set; }
		public int buy_count { get; set; }
		public int sell_sqty { get; set; }
		public int sell_count { get; set; }
		public int status { get; set; }
		public double market_watch { get; set; }
		public double euro_spread { get; set; }
		public int open_pos_qty { get; set; }
		public double volatility { get; set; }
		public double theor_price { get; set; }
		public double assessed_price { get; set; }
	}

	/// <summary>
	/// 	Fils for subscribing given marketdata packages.
	/// </summary>
	internal class MarketDataFilter
	{
		/// <summary>
		/// Backing field of Papers, assigned only in the constructor because the setter is private.
		/// </summary>
		private global::Collections.PaperSet paperSet;

		/// <summary>
		/// 	Initializes a new instance of the <see cref="MarketDataFilter" /> class.
		/// </summary>
		public MarketDataFilter()
		{
			Papers = new global::Collections.PaperSet();
		}

		/// <summary>
		/// 	Gets the papers.
		/// </summary>
		/// <value>The papers.</value>
		public global::Collections.PaperSet Papers
		{
			get
			{
				return paperSet;
			}
			private set
			{
				paperSet = value;
			}
		}

		/// <summary>
		/// 	Gets the papers.
		/// </summary>
		/// <value>The papers.</value>
		public string papers
		{
			get
			{
				global::System.Collections.Generic.List<string> paperStrings = new global::System.Collections.Generic.List<string>();
				// Each key comes back from the non-generic enumerator as object and is unboxed to
				// int here.
				foreach (int item in Papers)
				{
					paperStrings.Add(item.ToString());
				}

				// For papers 5 and 12 this gives "5,12" or "12,5", following the set's order; an
				// empty set gives an empty string.
				return string.Join(",", paperStrings.ToArray());
			}
		}
	}
}
