/*
 * Holds one price bar: open, high, low, close, volume and open interest between a begin and an end
 * time, with the kind of bar and its size. DateTime and BeginTime read and write the same field,
 * so the DateTime of IMarketData is the bar's begin. Only the time-bar constructor sets
 * IsComplete; the full constructor and the empty one leave it false and ProviderId 0.
 */
using System;

namespace DrameTix.Data
{
    /// <summary>
    /// One bar. DateTime is the bar's begin time. Size is counted as BarType says (seconds for
    /// Time bars, ticks for Tick bars, summed size for Volume bars).
    /// </summary>
    [Serializable]
    public class Bar : IMarketData, ICloneable
    {
        /// <summary>
        /// Stays 0 after the empty constructor, and 0 names no BarType member.
        /// </summary>
        private BarType barType;
        private long size;
        private DateTime beginTime;
        private DateTime endTime;
        private byte providerId;
        private double open;
        private double high;
        private double low;
        private double close;
        private long volume;
        private long openInt;
        /// <summary>
        /// False unless the time-bar constructor or a caller sets it.
        /// </summary>
        private bool isComplete;

        /// <summary>
        /// Takes every value except ProviderId and IsComplete, which stay 0 and false; nothing
        /// checks that high is at least low or that end follows begin.
        /// </summary>
        public Bar(BarType barType, long size, DateTime beginTime, DateTime endTime, double open, double high, double low, double close, long volume, long openInt)
        {
            this.barType = barType;
            this.size = size;
            this.beginTime = beginTime;
            this.endTime = endTime;
            this.open = open;
            this.high = high;
            this.low = low;
            this.close = close;
            this.volume = volume;
            this.openInt = openInt;
        }

        /// <summary>
        /// A complete time bar of size seconds that begins at dateTime.
        /// </summary>
        public Bar(DateTime dateTime, double open, double high, double low, double close, long volume, long size)
            : this(BarType.Time, size, dateTime, dateTime.AddSeconds((double)size), open, high, low, close, volume, 0L)
        {
            // Set after the chained call, which leaves it false; e.g. a begin of 09:30:00 with
            // size 60 gives an end of 09:31:00 and a complete bar.
            this.isComplete = true;
        }

        public Bar()
        {
        }

        /// <summary>
        /// Same field as BeginTime, so setting one moves the other.
        /// </summary>
        public DateTime DateTime
        {
            get { return this.beginTime; }
            set { this.beginTime = value; }
        }

        public byte ProviderId
        {
            get { return this.providerId; }
            set { this.providerId = value; }
        }

        public BarType BarType
        {
            get { return this.barType; }
            set { this.barType = value; }
        }

        [View]
        public long Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public DateTime BeginTime
        {
            get { return this.beginTime; }
            set { this.beginTime = value; }
        }

        public DateTime EndTime
        {
            get { return this.endTime; }
            set { this.endTime = value; }
        }

        [PriceView]
        public double Open
        {
            get { return this.open; }
            set { this.open = value; }
        }

        [PriceView]
        public double High
        {
            get { return this.high; }
            set { this.high = value; }
        }

        [PriceView]
        public double Low
        {
            get { return this.low; }
            set { this.low = value; }
        }

        [PriceView]
        public double Close
        {
            get { return this.close; }
            set { this.close = value; }
        }

        [View]
        public long Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }

        [View]
        public long OpenInt
        {
            get { return this.openInt; }
            set { this.openInt = value; }
        }

        public bool IsComplete
        {
            get { return this.isComplete; }
            set { this.isComplete = value; }
        }

        /// <summary>
        /// MemberwiseClone copies each field, and every field declared here is a value type, so the
        /// clone's values change independently of this bar's.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        public override string ToString()
        {
            // Leaves out OpenInt, ProviderId and IsComplete.
            return string.Format("{0} {1} {2} {3} Open={4} High={5} Low={6} Close={7} Volume={8}", this.beginTime, this.endTime, this.barType, this.size, this.open, this.high, this.low, this.close, this.volume);
        }
    }
}
