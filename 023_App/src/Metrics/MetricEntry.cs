/*
 * Reads fields that sit directly after TimedEntry's Interval and Marker, so this layout starts at
 * offset 9 rather than at 25 as in the NamedEntry subclasses. Each getter passes an offset and a
 * width, and the fields run without gaps from Key at 9 to Bucket, which ends at 41.
 */
using System.Runtime.CompilerServices;
using Timing;

namespace Metrics
{
    internal class MetricEntry : TimedEntry
    {
        public string Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(9, 1);
            }
        }

        public int Window
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(10, 6);
            }
        }

        public string Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(16, 6);
            }
        }

        public double Sample
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Sample covers ten characters, 22 to 31, read through the scaled decimal reader.
                return ReadScaledDecimal(22, 10);
            }
        }

        public int Bucket
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(32, 9);
            }
        }
    }
}
