/*
 * Pairs an integer id with a fresh, empty set of order fields, plus a weight and a status that
 * both start at zero. The id and the field holder are fixed by the constructor, while weight and
 * status can be changed later.
 */
using System.Runtime.CompilerServices;
using FixOrderRecords;

namespace OrderEntries {
    class OrderEntry {
        OrderFields fields;
        int id;
        double weight;
        int status;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public OrderEntry (int o)
        {
            // Fields always refers to a new OrderFields owned by this entry, so Fields() never
            // returns null.
            SetFields (new OrderFields ());
            SetId (o);
            SetWeight (0);
            SetStatus (0);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public OrderFields Fields ()
        {
            // Returns the held instance itself, so changes made through it alter this entry.
            return fields;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetFields (OrderFields o)
        {
            fields = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int Id ()
        {
            return id;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetId (int o)
        {
            id = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public double Weight ()
        {
            return weight;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetWeight (double o)
        {
            weight = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int Status ()
        {
            return status;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetStatus (int o)
        {
            status = o;
        }
    }
}
