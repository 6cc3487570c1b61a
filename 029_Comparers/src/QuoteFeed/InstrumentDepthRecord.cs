/*
 * Market data record for one instrument that pairs a caller-given index with its own depth book.
 * The base record gets the instrument cast to IFIXInstrument, so the cast throws
 * InvalidCastException when the instrument does not implement that interface.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuoteFeed
{
    class InstrumentDepthRecord : DrameTix.Providers.Records.MarketDataRecord
    {
        private int index;

        private DepthBooks.DepthBook book;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InstrumentDepthRecord(DrameTix.Instruments.Instrument instrument, int index)
            : 
            base((DrameTix.FIX.IFIXInstrument)instrument)
        {
            Index = index;
            // Each record starts with an empty book. The private setters mean Index and Book are
            // assigned only in this constructor.
            Book = new DepthBooks.DepthBook();
        }

        public int Index
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return index;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                index = value;
            }
        }

        public DepthBooks.DepthBook Book
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return book;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                book = value;
            }
        }
    }
}
