/*
 * Holds the process's instruments in one list keyed by symbol. Each read and write locks the
 * sorted list. Enumeration copies the values into an array under that lock, so a loop walks a
 * snapshot that later adds do not change.
 */
using System.Collections;
using System.Collections.Generic;

namespace DrameTix.Instruments
{
    public static class InstrumentManager
    {
        private static InstrumentList instruments = new InstrumentList();

        public static InstrumentList Instruments
        {
            get { return instruments; }
        }
    }

    /// <summary>
    /// Instruments by symbol, enumerated in symbol order. A symbol not there reads as null.
    /// </summary>
    public class InstrumentList : IEnumerable
    {
        private SortedList<string, Instrument> list = new SortedList<string, Instrument>();

        internal InstrumentList()
        {
        }

        public Instrument this[string symbol]
        {
            get
            {
                Instrument instrument;
                // TryGetValue leaves instrument null when the symbol is missing, and the indexer
                // returns that null.
                lock (list)
                    list.TryGetValue(symbol, out instrument);
                return instrument;
            }
        }

        public bool Contains(string symbol)
        {
            lock (list)
                return list.ContainsKey(symbol);
        }

        /// <summary>
        /// Throws ArgumentException for a symbol already there.
        /// </summary>
        public void Add(Instrument instrument)
        {
            lock (list)
                list.Add(instrument.Symbol, instrument);
        }

        public IEnumerator GetEnumerator()
        {
            // Walks the copy made by the explicit conversion, so adding an instrument during a
            // foreach does not throw.
            return ((Instrument[])this).GetEnumerator();
        }

        public static explicit operator Instrument[](InstrumentList instruments)
        {
            lock (instruments.list)
                return new List<Instrument>(instruments.list.Values).ToArray();
        }
    }
}
