/*
 * Exposes the static array-length and default-bar settings of DataManager as instance properties,
 * so a PropertyGrid can list them under the Data Arrays and Default Bar categories. No value is
 * stored here. Each getter reads and each setter writes the matching static member, so every
 * instance sees the same values and a change applies to all of DataManager at once. The
 * DefaultValue attributes give the grid a baseline for marking a value as changed and for
 * resetting it.
 */
namespace DataManagerConfig
{
    using DrameTix.Data;
    using DrameTix.Instruments;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    internal class DataManagerSettings
    {
        [Category("Data Arrays"), DefaultValue(-1)]
        public int BarArrayLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read from DataManager on each call, so the grid shows the current static value
                // even when other code has changed it.
                return DataManager.BarArrayLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.BarArrayLength = value;
            }
        }

        [DefaultValue(BarType.Time), Category("Default Bar")]
        public BarType BarType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.DefaultBarType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.DefaultBarType = value;
            }
        }

        /// <summary>
        /// Written as 60L so the boxed default is a long like the property; an int 60 never equals
        /// a long 60 under object.Equals, so the value would always look changed.
        /// </summary>
        [DefaultValue(60L), Category("Default Bar")]
        public long DefaultBarSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.DefaultBarSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.DefaultBarSize = value;
            }
        }

        /// <summary>
        /// The trade, quote, fundamental and corporate-action lengths follow the same pass-through
        /// pattern as BarArrayLength, with the same default and category.
        /// </summary>
        [Category("Data Arrays"), DefaultValue(-1)]
        public int TradeArrayLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.TradeArrayLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.TradeArrayLength = value;
            }
        }

        [Category("Data Arrays"), DefaultValue(-1)]
        public int QuoteArrayLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.QuoteArrayLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.QuoteArrayLength = value;
            }
        }

        [Category("Data Arrays"), DefaultValue(-1)]
        public int FundamentalArrayLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.FundamentalArrayLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.FundamentalArrayLength = value;
            }
        }

        [Category("Data Arrays"), DefaultValue(-1)]
        public int CorporateActionArrayLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataManager.CorporateActionArrayLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataManager.CorporateActionArrayLength = value;
            }
        }
    }
}
