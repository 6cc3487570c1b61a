/*
 * A thread-safe text queue. Enqueue formats a message and signals hasItems when the queue goes
 * from empty to one item. DequeueAll waits up to the timeout and returns null if no signal
 * arrives. Otherwise it drains everything and resets the signal under the lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MessageQueue {
	class MessageQueue2 {
		private Queue<String> queuedMessages;
		private ManualResetEvent hasItems;

		public MessageQueue2() {
			this.queuedMessages = new Queue<string>();
			this.hasItems = new ManualResetEvent(false);
		}

		public void Enqueue(String format, params object[] args){
			String message = String.Format(format, args);
			lock (this.queuedMessages){
				this.queuedMessages.Enqueue(message);
				if (this.queuedMessages.Count == 1){
					this.hasItems.Set();
				}
			}
		}

		public String[] DequeueAll(TimeSpan timeout){
			if (!hasItems.WaitOne(timeout))
				return null;

			lock (this.queuedMessages){
				String[] messages = this.queuedMessages.ToArray();
				this.queuedMessages.Clear();
				this.hasItems.Reset();
				return messages;
			}
		}
	}
}
