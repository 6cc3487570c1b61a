/*
 * Feeds the instrument manager's instruments to the base item source as an object array.
 */
namespace InstrumentListing
{
    using ItemSources;
    using DrameTix.Instruments;
    using System.Runtime.CompilerServices;

    internal class InstrumentItemSource : InstrumentProviderBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InstrumentItemSource()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override object[] GetItems()
        {
            // The explicit cast throws at run time unless the collection really is an Instrument
            // array, which array covariance then returns as object[].
            return (Instrument[]) InstrumentManager.Instruments;
        }
    }
}
