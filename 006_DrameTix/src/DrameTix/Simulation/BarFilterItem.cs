using DrameTix.Data;

namespace DrameTix.Simulation
{
    /// <summary>
    /// One bar type and size of a BarFilter, and whether bars of it may fill orders. The list
    /// editor creates new items with the parameterless constructor.
    /// </summary>
    public class BarFilterItem
    {
        private BarType barType;
        private long barSize;
        private bool enabled;

        public BarFilterItem()
            : this(BarType.Time, 60, true)
        {
        }

        public BarFilterItem(BarType barType, long barSize, bool enabled)
        {
            this.barType = barType;
            this.barSize = barSize;
            this.enabled = enabled;
        }

        public BarType BarType
        {
            get { return this.barType; }
            set { this.barType = value; }
        }

        public long BarSize
        {
            get { return this.barSize; }
            set { this.barSize = value; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", this.barType, this.barSize);
        }
    }
}
