/*
 * Collects arbitrary objects only while a suspension is open, and reports through Changed when the
 * last suspension ends. Suspend increments a shared counter, and TryAdd accepts items only while
 * that counter is above zero. Resume and Release both decrement it, but only Resume raises Changed
 * once it reaches zero. Reset empties the list and zeroes the counter, and all state changes
 * happen under syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace ItemCaching
{
    class ItemCache
    {
        private List<object> items;
        private volatile int suspendCount;
        private object syncRoot;

        public event EventHandler Changed;

        public ItemCache()
        {
            this.items = new List<object>();
            this.syncRoot = new object();
            this.Reset();
        }

        public void Reset()
        {
            lock (this.syncRoot)
            {
                this.items.Clear();
                this.suspendCount = 0;
            }
        }

        public void Suspend()
        {
            lock (this.syncRoot)
            {
                this.suspendCount++;
            }
        }

        public void Resume()
        {
            bool resumed;
            lock (this.syncRoot)
            {
                this.suspendCount--;
                resumed = this.suspendCount == 0;
            }
            // Changed is raised outside the lock, and items are not cleared here, so handlers can
            // read them with GetItems until Reset.
            if (resumed && this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ends a suspension like Resume but never raises Changed.
        /// </summary>
        public void Release()
        {
            lock (this.syncRoot)
            {
                this.suspendCount--;
            }
        }

        public bool TryAdd(object item)
        {
            lock (this.syncRoot)
            {
                if (this.suspendCount == 0)
                {
                    return false;
                }
                this.items.Add(item);
                return true;
            }
        }

        public T[] GetItems<T>()
        {
            lock (this.syncRoot)
            {
                List<T> result = new List<T>();
                foreach (object item in this.items)
                {
                    // Filters by runtime type, and null entries never match. For items 1, "a" and
                    // 2, GetItems<int> returns [1, 2].
                    if (item is T)
                    {
                        result.Add((T)item);
                    }
                }
                return result.ToArray();
            }
        }
    }
}
