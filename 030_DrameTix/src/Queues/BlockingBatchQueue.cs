/*
 * Lets producers add items one at a time while a consumer waits up to a timeout and then takes
 * everything queued at once. A manual-reset event signals a non-empty queue. It is set when the
 * count goes from zero to one and reset under the same lock that empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Queues
{
    class BlockingBatchQueue<T>
    {
        private Queue<T> queue;

        private ManualResetEvent itemsAvailable;

        public BlockingBatchQueue()
        {
            queue = new Queue<T>();
            itemsAvailable = new ManualResetEvent(initialState: false);
        }

        public void Enqueue(T item)
        {
            lock (queue)
            {
                queue.Enqueue(item);
                if (queue.Count == 1)
                {
                    itemsAvailable.Set();
                }
            }
        }

        public T[] DequeueAll(TimeSpan o)
        {
            if (itemsAvailable.WaitOne(o))
            {
                lock (queue)
                {
                    T[] array = new T[queue.Count];
                    queue.CopyTo(array, 0);
                    queue.Clear();
                    itemsAvailable.Reset();
                    return array;
                }
            }
            // A timeout with nothing queued returns an empty array, never null.
            return new T[0];
        }
    }
}
