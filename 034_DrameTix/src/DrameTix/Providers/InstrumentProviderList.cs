/*
 * Typed wrapper over ProviderList: lookups by name or byte id are cast with as, so non-instrument
 * providers come back null.
 */
namespace DrameTix.Providers
{
    public class InstrumentProviderList : ProviderList
    {
        internal InstrumentProviderList()
        {
        }

        public IInstrumentProvider this[string name]
        {
            get { return base[name] as IInstrumentProvider; }
        }

        public IInstrumentProvider this[byte id]
        {
            get { return base[id] as IInstrumentProvider; }
        }
    }
}
