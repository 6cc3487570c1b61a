/*
 * Holds one record's fields as plain auto-properties, marked read-only for property-grid style
 * editors, and derives an expiry flag from the expared text.
 */
using System;
using System.ComponentModel;

namespace DrameTix.AD.API
{
	internal class Active
	{
		/// <summary>
		/// ReadOnly(true) only tells component-model tooling such as a PropertyGrid to block
		/// editing; code can still call the public setter.
		/// </summary>
		[ReadOnly(true)]
		public string p_code
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string p_name
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string ANSI_name
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string expared
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string serial_group
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public DateTime i_last_update
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string em_code
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string at_code
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public int emission_no
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public int transh_no
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string at_name
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string reg_code
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public double buyback_price
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public DateTime buyback_date
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string nominal_curr
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public int Multiplier
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public int divid
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public double strike
		{
			get;
			set;
		}

		[ReadOnly(true)]
		public string contr_descr
		{
			get;
			set;
		}

		/// <summary>
		/// Browsable(false) hides this derived flag from property-grid listings, since it only
		/// mirrors expared.
		/// </summary>
		[Browsable(false)]
		public bool IsExpired
		{
			get
			{
				// Ordinal, case-sensitive equality, so a null expared or any other casing gives
				// false.
				return expared == "contract_didnt";
			}
		}

		/// <summary>
		/// Leaves strings null, numbers zero and both DateTime fields at DateTime.MinValue until
		/// the setters are called.
		/// </summary>
		public Active()
		{
		}
	}
}
