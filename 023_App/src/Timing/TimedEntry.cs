/*
 * Base of NamedEntry and MetricEntry. It is built with a null byte array and -1 for both remaining
 * arguments, and it reads an eight-character integer at 0 and a single byte at 8.
 */
using System;
using System.Runtime.CompilerServices;
using FixedWidthRecords;

namespace Timing
{
    internal class TimedEntry : FixedWidthRecord
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedEntry()
        	: base((byte[])null, -1, -1)
        {
        }

        public TimeSpan Interval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The integer in characters 0 to 7 is taken as milliseconds, so a stored 1500
                // yields an Interval of 1.5 seconds.
                return TimeSpan.FromMilliseconds(ReadIntSpacePadded(0, 8));
            }
        }

        public byte Marker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadByteAt(8);
            }
        }
    }
}
