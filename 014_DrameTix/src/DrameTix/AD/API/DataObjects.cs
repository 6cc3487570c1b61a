/*
 * Plain data holders with no logic: order requests (new, change, delete), document templates,
 * Emitent records and exchange records. Each public property reads and writes exactly one private
 * field, with no validation or conversion, so any value a caller assigns, including null, is
 * stored and returned unchanged. ChangeOrder inherits every NewOrder field, while DelOrder and
 * NewOrder share only OrderBase. MissingDocTemplate gives a DocTemplate with empty data for a
 * given id.
 */
using System;

namespace DrameTix.AD.API
{
	/// <summary>
	/// Holds the values for a new order; nothing here checks that codes are non-null or that
	/// quantity and price are positive.
	/// </summary>
	internal class NewOrder : OrderBase
	{
		private string accountCode;
		private string placeCode;
		private string paperCode;
		/// <summary>
		/// Kept as a free string, so any flag value a caller sets passes through unchecked.
		/// </summary>
		private string buySellFlag;
		private double orderPrice;
		private int paperQuantity;
		private string priceCurrency;
		/// <summary>
		/// A DateTime field defaults to DateTime.MinValue, so ch_drop_time reads as MinValue until
		/// it is assigned.
		/// </summary>
		private DateTime dropTime;
		private string userComments;
		private string blankText;

		public string acc_code
		{
			get
			{
				return this.accountCode;
			}
			set
			{
				this.accountCode = value;
			}
		}

		public string place_code
		{
			get
			{
				return this.placeCode;
			}
			set
			{
				this.placeCode = value;
			}
		}

		public string p_code
		{
			get
			{
				return this.paperCode;
			}
			set
			{
				this.paperCode = value;
			}
		}

		public string BuySellFlag
		{
			get
			{
				return this.buySellFlag;
			}
			set
			{
				this.buySellFlag = value;
			}
		}

		public double price
		{
			get
			{
				return this.orderPrice;
			}
			set
			{
				this.orderPrice = value;
			}
		}

		public int paper_qty
		{
			get
			{
				return this.paperQuantity;
			}
			set
			{
				this.paperQuantity = value;
			}
		}

		public string price_currency
		{
			get
			{
				return this.priceCurrency;
			}
			set
			{
				this.priceCurrency = value;
			}
		}

		public DateTime ch_drop_time
		{
			get
			{
				return this.dropTime;
			}
			set
			{
				this.dropTime = value;
			}
		}

		public string user_comments
		{
			get
			{
				return this.userComments;
			}
			set
			{
				this.userComments = value;
			}
		}

		public string blank
		{
			get
			{
				return this.blankText;
			}
			set
			{
				this.blankText = value;
			}
		}
	}

	/// <summary>
	/// Extends NewOrder, so a change request also carries all the new-order fields alongside the
	/// order number and the new and old values.
	/// </summary>
	internal class ChangeOrder : NewOrder
	{
		private int orderNumber;
		private double newPrice;
		private int newPaperQuantity;
		/// <summary>
		/// The new and old price, quantity and end date are stored side by side and are never
		/// compared or synced here; old and new can match or differ freely.
		/// </summary>
		private DateTime newEndDate;
		private double oldPrice;
		private int oldQuantity;
		private DateTime oldEndDate;

		public int ord_no
		{
			get
			{
				return this.orderNumber;
			}
			set
			{
				this.orderNumber = value;
			}
		}

		public double new_price
		{
			get
			{
				return this.newPrice;
			}
			set
			{
				this.newPrice = value;
			}
		}

		public int new_paper_qty
		{
			get
			{
				return this.newPaperQuantity;
			}
			set
			{
				this.newPaperQuantity = value;
			}
		}

		public DateTime new_end_date
		{
			get
			{
				return this.newEndDate;
			}
			set
			{
				this.newEndDate = value;
			}
		}

		public double old_price
		{
			get
			{
				return this.oldPrice;
			}
			set
			{
				this.oldPrice = value;
			}
		}

		public int old_qty
		{
			get
			{
				return this.oldQuantity;
			}
			set
			{
				this.oldQuantity = value;
			}
		}

		public DateTime old_end_date
		{
			get
			{
				return this.oldEndDate;
			}
			set
			{
				this.oldEndDate = value;
			}
		}
	}

	/// <summary>
	/// Carries only ord_no beyond OrderBase; an unset order number reads as 0.
	/// </summary>
	internal class DelOrder : OrderBase
	{
		private int orderNumber;

		public int ord_no
		{
			get
			{
				return this.orderNumber;
			}
			set
			{
				this.orderNumber = value;
			}
		}
	}

	/// <summary>
	/// Pairs a template body with its id and last update time; data may hold any string, including
	/// empty.
	/// </summary>
	internal class DocTemplate
	{
		private string docId;
		private string templateData;
		private DateTime lastUpdate;

		public string doc_id
		{
			get
			{
				return this.docId;
			}
			set
			{
				this.docId = value;
			}
		}

		public string data
		{
			get
			{
				return this.templateData;
			}
			set
			{
				this.templateData = value;
			}
		}

		public DateTime i_last_update
		{
			get
			{
				return this.lastUpdate;
			}
			set
			{
				this.lastUpdate = value;
			}
		}
	}

	internal class Emitent
	{
		private string emitentCode;
		private string shortName;
		private string fullName;
		private string shortNameEnglish;
		private string industryCode;
		private string website;
		private string countryName;
		private DateTime lastUpdate;

		/// <summary>
		/// ReadOnly(true) from System.ComponentModel only marks the property for designers and
		/// property grids that honour it; the setter below still works from code.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string em_code
		{
			get
			{
				return this.emitentCode;
			}
			set
			{
				this.emitentCode = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string short_name
		{
			get
			{
				return this.shortName;
			}
			set
			{
				this.shortName = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string full_name
		{
			get
			{
				return this.fullName;
			}
			set
			{
				this.fullName = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string short_name_eng
		{
			get
			{
				return this.shortNameEnglish;
			}
			set
			{
				this.shortNameEnglish = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string ind_code
		{
			get
			{
				return this.industryCode;
			}
			set
			{
				this.industryCode = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string www
		{
			get
			{
				return this.website;
			}
			set
			{
				this.website = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string country
		{
			get
			{
				return this.countryName;
			}
			set
			{
				this.countryName = value;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public DateTime i_last_update
		{
			get
			{
				return this.lastUpdate;
			}
			set
			{
				this.lastUpdate = value;
			}
		}
	}

	/// <summary>
	/// Exchange record; ex_code and country_code are plain strings with no format enforced.
	/// </summary>
	internal class Exchange
	{
		private string exchangeCode;
		private string exchangeName;
		private DateTime lastUpdate;
		private string countryCode;

		public string ex_code
		{
			get
			{
				return this.exchangeCode;
			}
			set
			{
				this.exchangeCode = value;
			}
		}

		public string ex_name
		{
			get
			{
				return this.exchangeName;
			}
			set
			{
				this.exchangeName = value;
			}
		}

		public DateTime i_last_update
		{
			get
			{
				return this.lastUpdate;
			}
			set
			{
				this.lastUpdate = value;
			}
		}

		public string country_code
		{
			get
			{
				return this.countryCode;
			}
			set
			{
				this.countryCode = value;
			}
		}
	}

	/// <summary>
	/// Stands in for a template that was not found, so a caller still receives a DocTemplate with
	/// the requested id instead of null.
	/// </summary>
	internal class MissingDocTemplate : DocTemplate
	{
		public MissingDocTemplate(string doc_id)
		{
			this.doc_id = doc_id;
			// Empty rather than null, so code that reads data can use it as a string without a
			// null check.
			data = string.Empty;
			// MinValue is earlier than any other DateTime, so this template's time compares as
			// older than that of any template whose time was set to a later value.
			i_last_update = DateTime.MinValue;
		}
	}
}
