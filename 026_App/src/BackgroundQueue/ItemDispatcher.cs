/*
 * Passes queued objects one at a time from any caller to ItemReceived handlers on one background
 * thread. The event stays signaled exactly while the queue holds items, because both sides change
 * it under the queue lock.
 */
namespace BackgroundQueue {
	using Events;
	using HiddenStrings;
	using System;
	using System.Collections;
	using System.Threading;

	internal class ItemDispatcher {
		private Queue queue;
		private ManualResetEvent itemsAvailable;
		private volatile bool running;

		public event EventHandler<ItemEventArgs> ItemReceived;

		public ItemDispatcher() {
			queue = new Queue();
			itemsAvailable = new ManualResetEvent(false);
		}

		public void Start() {
			running = true;
			Thread thread = new Thread(new ParameterizedThreadStart(Run));
			thread.Name = ResourceStrings.GetString(2326);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop() {
			running = false;
		}

		public void Enqueue(object item) {
			lock (queue) {
				queue.Enqueue(item);
				if (queue.Count == 1) {
					itemsAvailable.Set();
				}
			}
		}

		private void Run(object state) {
			while (running) {
				// The 100 ms timeout lets the loop see Stop even when no items arrive. Items still
				// queued at that point are dropped.
				if (itemsAvailable.WaitOne(TimeSpan.FromMilliseconds(100d))) {
					object item;
					lock (queue) {
						item = queue.Dequeue();
						if (queue.Count == 0) {
							itemsAvailable.Reset();
						}
					}
					// Handlers run on the dispatcher thread, outside the lock, so Enqueue is not
					// held up while they work.
					if (ItemReceived != null) {
						ItemReceived(this, new ItemEventArgs(item));
					}
				}
			}
		}
	}
}
