/*
 * Holds the descriptive fields of one order as private values, each with a getter and a Set
 * method, and nothing checks, converts or defaults a value between them. All twelve start as null,
 * so a caller can tell an unset field from a set one, and the numeric ones are nullable so that
 * they too read null until set.
 */
using System.Runtime.CompilerServices;

namespace FixOrderRecords {
    class OrderFields {
        string account;
        string exchange;
        string currency;
        string broker;
        /// <summary>
        /// Quantity, price, put or call and strike use nullable types, so null means not given,
        /// which is distinct from zero.
        /// </summary>
        int? quantity;
        double? price;
        string comment;
        string securityType;
        string symbol;
        /// <summary>
        /// The maturity date is kept as raw text, and nothing here parses or checks its format.
        /// </summary>
        string maturityDate;
        /// <summary>
        /// Put or call is a plain nullable int with no range check, so any integer value is
        /// accepted.
        /// </summary>
        int? putOrCall;
        double? strike;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Account ()
        {
            return account;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetAccount (string o)
        {
            // Setters overwrite unconditionally, including with null, so a later Set call replaces
            // an earlier one.
            account = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Exchange ()
        {
            return exchange;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetExchange (string o)
        {
            exchange = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Currency ()
        {
            return currency;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetCurrency (string o)
        {
            currency = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Broker ()
        {
            return broker;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetBroker (string o)
        {
            broker = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int? Quantity ()
        {
            return quantity;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetQuantity (int? value)
        {
            // A negative or zero quantity is stored as given.
            quantity = value;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public double? Price ()
        {
            return price;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetPrice (double? value)
        {
            // Price is a double, so some decimal prices cannot be represented exactly.
            price = value;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Comment ()
        {
            return comment;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetComment (string o)
        {
            comment = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string SecurityType ()
        {
            return securityType;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetSecurityType (string o)
        {
            securityType = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Symbol ()
        {
            return symbol;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetSymbol (string o)
        {
            symbol = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string MaturityDate ()
        {
            return maturityDate;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetMaturityDate (string o)
        {
            maturityDate = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int? PutOrCall ()
        {
            return putOrCall;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetPutOrCall (int? value)
        {
            putOrCall = value;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public double? Strike ()
        {
            return strike;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetStrike (double? value)
        {
            // Like the other setters, this stores the value as given, and strike is not tied to
            // put or call being set.
            strike = value;
        }
    }
}
