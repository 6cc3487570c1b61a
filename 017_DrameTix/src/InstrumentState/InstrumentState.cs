/*
 * Mutable per-instrument settings: three flags, a spread, an offset, a quantity and a priority,
 * held together with the instrument they belong to. Every value is read and written through
 * Get/Set method pairs. The instrument is set only in the constructor, through a private setter,
 * so it stays fixed for the object's lifetime. None of the setters validate their input.
 */
namespace InstrumentState
{
    internal class InstrumentState
    {
        private DrameTix.FIX.IFIXInstrument instrument;

        private bool isEnabled;

        private bool isPaused;

        private bool isLocked;

        private double spread;

        private int quantity;

        private double offset;

        private int priority;

        /// <summary>
        /// A new state starts disabled, unpaused and unlocked, with spread, offset, quantity and
        /// priority all at zero, until a caller sets them.
        /// </summary>
        public InstrumentState(DrameTix.FIX.IFIXInstrument instrument)
        {
            this.SetInstrument(instrument);
            this.SetIsEnabled(false);
            this.SetIsPaused(false);
            this.SetIsLocked(false);
            this.SetSpread(0d);
            this.SetOffset(0d);
            this.SetQuantity(0);
            this.SetPriority(0);
        }

        public DrameTix.FIX.IFIXInstrument GetInstrument()
        {
            return this.instrument;
        }

        /// <summary>
        /// Private, so the constructor is the only place the instrument is assigned.
        /// </summary>
        private void SetInstrument(DrameTix.FIX.IFIXInstrument value)
        {
            this.instrument = value;
        }

        public bool GetIsEnabled()
        {
            return this.isEnabled;
        }

        public void SetIsEnabled(bool value)
        {
            this.isEnabled = value;
        }

        public bool GetIsPaused()
        {
            return this.isPaused;
        }

        public void SetIsPaused(bool value)
        {
            this.isPaused = value;
        }

        public bool GetIsLocked()
        {
            return this.isLocked;
        }

        public void SetIsLocked(bool value)
        {
            this.isLocked = value;
        }

        public double GetSpread()
        {
            return this.spread;
        }

        /// <summary>
        /// Any double is accepted, including negative, zero or NaN.
        /// </summary>
        public void SetSpread(double value)
        {
            this.spread = value;
        }

        public int GetQuantity()
        {
            return this.quantity;
        }

        public void SetQuantity(int value)
        {
            this.quantity = value;
        }

        public double GetOffset()
        {
            return this.offset;
        }

        public void SetOffset(double value)
        {
            this.offset = value;
        }

        public int GetPriority()
        {
            return this.priority;
        }

        public void SetPriority(int value)
        {
            this.priority = value;
        }
    }
}
