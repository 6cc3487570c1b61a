/*
 * Stores two left-padded integers in a NamedRecord: Depth at 17 and Capacity at 23, which ends at
 * 33, the second base constructor argument.
 */
using System.Runtime.CompilerServices;
using NamedRecords;

namespace Queues
{
    internal class QueueWorker : NamedRecord
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QueueWorker()
        	: base(88, 33)
        {
            // Writes zero through the Depth setter so that the six-character field at 17 holds a
            // number from construction onward.
            Depth = 0;
        }

        public int Depth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(17, 6);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteIntLeftPadded(17, 6, value);
            }
        }

        public int Capacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(23, 10);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteIntLeftPadded(23, 10, value);
            }
        }
    }
}
