/*
 * Identifies an instrument by four strings (market, product type, product and series) and derives
 * from them a composite key that alone drives hashing, equality and ToString. The setters only
 * change the parts. UpdateKey must run after them before the object is hashed, compared or
 * printed, since key stays null until it is first built.
 */
using System.Runtime.CompilerServices;

namespace InstrumentIdentities
{
    class InstrumentIdentity
    {
        private string key;

        private string market;

        private string productType;

        private string product;

        private string series;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InstrumentIdentity()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateKey()
        {
            // Joins the parts with '|' in a fixed order, e.g. market M1, type FUT, product P1,
            // series S1 gives "M1|FUT|P1|S1"; a null part becomes an empty segment.
            key = string.Format("{0}|{1}|{2}|{3}", GetMarket(), GetProductType(), GetProduct(), GetSeries());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMarket()
        {
            return market;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarket(string o)
        {
            market = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProductType()
        {
            return productType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProductType(string o)
        {
            productType = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProduct()
        {
            return product;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProduct(string o)
        {
            product = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSeries()
        {
            return series;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSeries(string o)
        {
            series = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return key.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object o)
        {
            // Two identities are equal when their stored keys match, even if parts changed
            // afterwards without a new UpdateKey call; any other object falls back to reference
            // equality.
            if (o is InstrumentIdentity other)
            {
                return key.Equals(other.key);
            }
            return base.Equals(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return key;
        }
    }
}
