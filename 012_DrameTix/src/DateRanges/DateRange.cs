/*
 * Holds a start and end time that the constructor sets once and that are exposed read-only.
 * Nothing checks that the start is before the end.
 */
using System;

namespace DateRanges
{
	internal class DateRange
	{
		private DateTime startTime;
		private DateTime endTime;
		public DateRange(DateTime startTime , DateTime endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		public DateTime EndTime
		{
			get { return endTime; }
		}
	}
}
