/*
 * Holds how the date is obtained, by default from a column, and a fixed date that defaults to
 * today.
 */
using System;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class DateOptions
	{
		private DateType dateType;
		private DateTime date;

		public DateOptions()
		{
			this.DateType = DateType.Column;
			this.date = DateTime.Today;
		}

		public DateType DateType
		{
			get
			{
				return this.dateType;
			}
			set
			{
				this.dateType = value;
			}
		}

		public DateTime Date
		{
			get
			{
				return this.date.Date;
			}
			set
			{
				// Time of day is dropped here and again in the getter, so only the calendar date
				// is ever kept.
				this.date = value.Date;
			}
		}
	}
}
