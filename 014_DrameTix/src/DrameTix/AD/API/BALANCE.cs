/*
 * Holds one balance record as a flat set of values. Three string codes, the same three names
 * AccountKey combines into its key, identify it; the rest are doubles, two ints and a timestamp.
 * Every property only reads or writes its private backing field, with no checks and no derived
 * values, so a read returns exactly the last value assigned. Each property carries ReadOnly(true).
 * A PropertyGrid or other System.ComponentModel-based editor honours that attribute by showing the
 * value without letting the user edit it. Code can still assign the value through the public
 * setters.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DrameTix.AD.API
{
	internal class Balance
	{
		/// <summary>
		/// Backing fields, one per public property. Nothing in the class touches them except the
		/// matching getter and setter.
		/// </summary>
		private string f_acc_code;
		private string f_p_code;
		private string f_place_code;
		/// <summary>
		/// Amounts are stored as binary floating point, so they carry rounding. For example, 0.1 +
		/// 0.2 gives 0.30000000000000004, so compare these values with a tolerance rather than ==.
		/// </summary>
		private double f_income_rest;
		private double f_real_rest;
		private double f_plan_rest;
		private double f_brutto_rest;
		private double f_turnover;
		private double f_balance_price;
		/// <summary>
		/// paper_no and treaty are the only int fields. Assigning a double to them needs an
		/// explicit cast, and that cast truncates: (int)2.9 gives 2.
		/// </summary>
		private int f_paper_no;
		/// <summary>
		/// DateTime is a value type, so until it is assigned this holds DateTime.MinValue, not
		/// null. A caller cannot tell an unset time from that value.
		/// </summary>
		private DateTime f_i_last_update;
		private double f_forword_rest;
		private double f_assessed_price;
		private double f_real_vol;
		private double f_forword_vol;
		private double f_bal_forword_vol;
		private double f_profit_vol;
		private int f_treaty;
		private double f_prev_close;
		private double f_in_bids;
		private double f_in_offers;
		private double f_netto_rest;
		private double f_nkd;
		private double f_bought;
		private double f_sold;
		private double f_daily_pl;
		private double f_income_pl;
		private double f_income_vol;
		private double f_price_koef;
		private double f_reserved_for_backward_cap;
		private double f_pl;
		private double f_nkd_inc;
		private double f_curr_rate;
		private double f_price_koef_pl;
		private double f_var_margin;
		private double f_var_margin_pc;
		[ReadOnly(true)]
		public string acc_code
		{
			get
			{
				return f_acc_code;
			}
			set
			{
				f_acc_code = value;
			}
		}
		[ReadOnly(true)]
		public string p_code
		{
			get
			{
				return f_p_code;
			}
			set
			{
				f_p_code = value;
			}
		}
		[ReadOnly(true)]
		public string place_code
		{
			get
			{
				return f_place_code;
			}
			set
			{
				f_place_code = value;
			}
		}
		[ReadOnly(true)]
		public double income_rest
		{
			get
			{
				return f_income_rest;
			}
			set
			{
				f_income_rest = value;
			}
		}
		[ReadOnly(true)]
		public double real_rest
		{
			get
			{
				return f_real_rest;
			}
			set
			{
				f_real_rest = value;
			}
		}
		[ReadOnly(true)]
		public double plan_rest
		{
			get
			{
				return f_plan_rest;
			}
			set
			{
				f_plan_rest = value;
			}
		}
		[ReadOnly(true)]
		public double brutto_rest
		{
			get
			{
				return f_brutto_rest;
			}
			set
			{
				f_brutto_rest = value;
			}
		}
		[ReadOnly(true)]
		public double turnover
		{
			get
			{
				return f_turnover;
			}
			set
			{
				f_turnover = value;
			}
		}
		[ReadOnly(true)]
		public double balance_price
		{
			get
			{
				return f_balance_price;
			}
			set
			{
				f_balance_price = value;
			}
		}
		[ReadOnly(true)]
		public int paper_no
		{
			get
			{
				return f_paper_no;
			}
			set
			{
				f_paper_no = value;
			}
		}
		[ReadOnly(true)]
		public DateTime i_last_update
		{
			get
			{
				return f_i_last_update;
			}
			set
			{
				f_i_last_update = value;
			}
		}
		[ReadOnly(true)]
		public double forword_rest
		{
			get
			{
				return f_forword_rest;
			}
			set
			{
				f_forword_rest = value;
			}
		}
		[ReadOnly(true)]
		public double assessed_price
		{
			get
			{
				return f_assessed_price;
			}
			set
			{
				f_assessed_price = value;
			}
		}
		[ReadOnly(true)]
		public double real_vol
		{
			get
			{
				return f_real_vol;
			}
			set
			{
				f_real_vol = value;
			}
		}
		[ReadOnly(true)]
		public double forword_vol
		{
			get
			{
				return f_forword_vol;
			}
			set
			{
				f_forword_vol = value;
			}
		}
		[ReadOnly(true)]
		public double bal_forword_vol
		{
			get
			{
				return f_bal_forword_vol;
			}
			set
			{
				f_bal_forword_vol = value;
			}
		}
		[ReadOnly(true)]
		public double profit_vol
		{
			get
			{
				return f_profit_vol;
			}
			set
			{
				f_profit_vol = value;
			}
		}
		[ReadOnly(true)]
		public int treaty
		{
			get
			{
				return f_treaty;
			}
			set
			{
				f_treaty = value;
			}
		}
		[ReadOnly(true)]
		public double prev_close
		{
			get
			{
				return f_prev_close;
			}
			set
			{
				f_prev_close = value;
			}
		}
		[ReadOnly(true)]
		public double in_bids
		{
			get
			{
				return f_in_bids;
			}
			set
			{
				f_in_bids = value;
			}
		}
		[ReadOnly(true)]
		public double in_offers
		{
			get
			{
				return f_in_offers;
			}
			set
			{
				f_in_offers = value;
			}
		}
		[ReadOnly(true)]
		public double netto_rest
		{
			get
			{
				return f_netto_rest;
			}
			set
			{
				f_netto_rest = value;
			}
		}
		[ReadOnly(true)]
		public double nkd
		{
			get
			{
				return f_nkd;
			}
			set
			{
				f_nkd = value;
			}
		}
		[ReadOnly(true)]
		public double bought
		{
			get
			{
				return f_bought;
			}
			set
			{
				f_bought = value;
			}
		}
		[ReadOnly(true)]
		public double sold
		{
			get
			{
				return f_sold;
			}
			set
			{
				f_sold = value;
			}
		}
		[ReadOnly(true)]
		public double daily_pl
		{
			get
			{
				return f_daily_pl;
			}
			set
			{
				f_daily_pl = value;
			}
		}
		[ReadOnly(true)]
		public double income_pl
		{
			get
			{
				return f_income_pl;
			}
			set
			{
				f_income_pl = value;
			}
		}
		[ReadOnly(true)]
		public double income_vol
		{
			get
			{
				return f_income_vol;
			}
			set
			{
				f_income_vol = value;
			}
		}
		[ReadOnly(true)]
		public double price_koef
		{
			get
			{
				return f_price_koef;
			}
			set
			{
				f_price_koef = value;
			}
		}
		[ReadOnly(true)]
		public double reserved_for_backward_cap
		{
			get
			{
				return f_reserved_for_backward_cap;
			}
			set
			{
				f_reserved_for_backward_cap = value;
			}
		}
		[ReadOnly(true)]
		public double pl
		{
			get
			{
				return f_pl;
			}
			set
			{
				f_pl = value;
			}
		}
		[ReadOnly(true)]
		public double nkd_inc
		{
			get
			{
				return f_nkd_inc;
			}
			set
			{
				f_nkd_inc = value;
			}
		}
		[ReadOnly(true)]
		public double curr_rate
		{
			get
			{
				return f_curr_rate;
			}
			set
			{
				f_curr_rate = value;
			}
		}
		[ReadOnly(true)]
		public double price_koef_pl
		{
			get
			{
				return f_price_koef_pl;
			}
			set
			{
				f_price_koef_pl = value;
			}
		}
		[ReadOnly(true)]
		public double var_margin
		{
			get
			{
				return f_var_margin;
			}
			set
			{
				f_var_margin = value;
			}
		}
		[ReadOnly(true)]
		public double var_margin_pc
		{
			get
			{
				return f_var_margin_pc;
			}
			set
			{
				f_var_margin_pc = value;
			}
		}
		/// <summary>
		/// Leaves every double at 0.0, both ints at 0, the strings at null and the timestamp at
		/// DateTime.MinValue. A public parameterless constructor lets tooling that needs one, such
		/// as BindingList.AddNew, create instances.
		/// </summary>
		public Balance()
		{
		}
	}
}
