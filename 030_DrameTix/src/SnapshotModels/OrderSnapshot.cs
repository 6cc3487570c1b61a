/*
 * Records the side, depth, kind and priority of an order at one moment. All four are set by the
 * constructor through private setters, so they cannot change afterwards, and Describe renders them
 * as one line.
 */
using Pricing;
using System.Runtime.CompilerServices;

namespace SnapshotModels {
    class OrderSnapshot {
        char side;
        int depth;
        /// <summary>
        /// Kind has the type Price2, and this class uses it only through its string form in
        /// Describe.
        /// </summary>
        Price2 kind;
        int priority;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public OrderSnapshot (char o, int aa, Price2 ab, int ac)
        {
            SetSide (o);
            SetDepth (aa);
            SetKind (ab);
            SetPriority (ac);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public char Side ()
        {
            return side;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetSide (char o)
        {
            side = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int Depth ()
        {
            return depth;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetDepth (int o)
        {
            depth = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public Price2 Kind ()
        {
            return kind;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetKind (Price2 o)
        {
            kind = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int Priority ()
        {
            return priority;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetPriority (int o)
        {
            priority = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Describe ()
        {
            // Formats side/depth, then a space, then kind/priority. With side 'B', depth 3 and
            // priority 7 the result is "B/3 K/7", where K is the text string.Format gets from
            // Kind.
            return string.Format ("{0}/{1} {2}/{3}", Side (), Depth (), Kind (), Priority ());
        }
    }
}
