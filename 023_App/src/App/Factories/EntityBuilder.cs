using System.Runtime.CompilerServices;
using Timing;

namespace App.Factories {
    /// <summary>
    /// Turns this entry's bytes into any TimedEntry subtype.
    /// </summary>
    class EntityBuilder : TimedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Create<T> () where T : TimedEntry, new()
        {
            T entry = new T ();
            // The new view is attached to whatever GetData, GetStart and GetLength return for
            // this entry.
            entry.Attach (GetData (), GetStart (), GetLength ());
            return entry;
        }
    }
}
