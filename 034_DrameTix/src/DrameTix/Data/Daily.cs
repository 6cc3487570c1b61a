using System;

namespace DrameTix.Data
{
    /// <summary>
    /// A day's bar: a complete time bar of one day that begins at the date.
    /// </summary>
    [Serializable]
    public class Daily : Bar
    {
        public Daily(DateTime dateTime, double open, double high, double low, double close, long volume, long openInt)
            : base(BarType.Time, 86400L, dateTime, dateTime.AddDays(1.0), open, high, low, close, volume, openInt)
        {
            this.IsComplete = true;
        }

        public Daily(DateTime dateTime, double open, double high, double low, double close, long volume)
            : this(dateTime, open, high, low, close, volume, 0L)
        {
        }

        public Daily()
        {
            this.BarType = BarType.Time;
            this.Size = 86400L;
        }
    }
}
