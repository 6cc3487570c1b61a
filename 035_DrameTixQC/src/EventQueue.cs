/*
 * Blocking queue: producers enqueue under a lock, and consumers wait on a manual-reset event that
 * stays set while items are present.
 */
using System.Collections.Generic;
using System.Threading;

namespace DrameTix.QC
{
  class EventQueue<T>
  {
    Queue<T> queue;
    ManualResetEventSlim handle;

    public EventQueue()
    {
      queue = new Queue<T>();
      handle = new ManualResetEventSlim(false);
    }

    public void Enqueue(T item)
    {
      lock (queue)
      {
        queue.Enqueue(item);
        // Signal only on the empty-to-one transition; the event then stays set until a dequeue
        // drains the queue.
        if (queue.Count == 1)
          handle.Set();
      }
    }

    public T Dequeue()
    {
      // Another consumer may drain the queue between the wait and the lock, so this can return
      // default(T), and DequeueAll can return null.
      handle.Wait();
      T item = default(T);
      lock (queue)
      {
        if (queue.Count > 0)
        {
          item = queue.Dequeue();
          if (queue.Count == 0)
            handle.Reset();
        }
      }
      return item;
    }

    public T[] DequeueAll()
    {
      handle.Wait();
      T[] items = null;
      lock (queue)
      {
        if (queue.Count > 0)
        {
          items = queue.ToArray();
          queue.Clear();
          if (queue.Count == 0)
            handle.Reset();
        }
      }
      return items;
    }

    public int Count
    {
      get { return queue.Count; }
    }
  }
}
