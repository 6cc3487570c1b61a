/*
 * A thread-safe first-in, first-out queue whose consumers wait a bounded time for items. A
 * manual-reset event marks the queue as non-empty, and it is set and reset only while the queue's
 * lock is held.
 */
namespace BlockingQueues;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

internal class BlockingQueue<T>
{
    private Queue<T> queue;
    private ManualResetEvent itemAvailable;

    public BlockingQueue()
    {
        this.queue = new Queue<T>();
        this.itemAvailable = new ManualResetEvent(false);
    }

    public void Enqueue(T item)
    {
        Monitor.Enter(this.queue);
        try
        {
            this.queue.Enqueue(item);
            // The event is signalled only when the queue goes from empty to one item. While items
            // remain, the manual-reset event simply stays set.
            if (this.queue.Count == 1)
            {
                this.itemAvailable.Set();
            }
        }
        finally
        {
            Monitor.Exit(this.queue);
        }
    }

    public T Dequeue(int timeout)
    {
        // The wait result is ignored. The count check under the lock decides the outcome, so a
        // timeout or an item taken by another consumer yields default(T).
        this.itemAvailable.WaitOne(timeout);
        T local = default(T);
        Monitor.Enter(this.queue);
        try
        {
            if (this.queue.Count > 0)
            {
                local = this.queue.Dequeue();
                if (this.queue.Count == 0)
                {
                    this.itemAvailable.Reset();
                }
            }
        }
        finally
        {
            Monitor.Exit(this.queue);
        }
        return local;
    }
}
