/*
 * Typed wrapper over ProviderList: lookups by name or byte id are cast with as, so non-market-data
 * providers come back null.
 */
namespace DrameTix.Providers
{
    public class MarketDataProviderList : ProviderList
    {
        internal MarketDataProviderList()
        {
        }

        public IMarketDataProvider this[string name]
        {
            get { return base[name] as IMarketDataProvider; }
        }

        public IMarketDataProvider this[byte id]
        {
            get { return base[id] as IMarketDataProvider; }
        }
    }
}
