/*
 * Writes incoming and outgoing messages to a log file named "messages" from a thread-pool worker.
 * Log runs on the caller's thread, drops the message unless logging and its type are enabled, and
 * queues a timestamped entry under a lock on the queue. Start sets the running flag and launches
 * ProcessQueue, which drains the queue under the same lock and writes one line per entry. Stop
 * only clears the flag, so the worker exits after its current wait or batch. Entries are only
 * written after Start.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Script.Serialization;
using DrameTix;
using DrameTix.QR;
using DrameTix.QuantRouterLib.Messages;
using App.Serialization;

namespace App.Logging
{
	internal class MessageLogger
	{
		/// <summary>
		/// Snapshot of one logged message: the local time it was queued, its direction, the
		/// filter's name for its type, and the message itself.
		/// </summary>
		private class LogEntry
		{
			private DateTime time;

			private MessageDirection direction;

			private string typeName;

			private Message message;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LogEntry(DateTime time, MessageDirection direction, string typeName, Message message)
			{
				Time = time;
				Direction = direction;
				TypeName = typeName;
				Message = message;
			}

			public DateTime Time
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return time;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				private set
				{
					time = value;
				}
			}

			public MessageDirection Direction
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return direction;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				private set
				{
					direction = value;
				}
			}

			public string TypeName
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return typeName;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				private set
				{
					typeName = value;
				}
			}

			public Message Message
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return message;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				private set
				{
					message = value;
				}
			}
		}

		private LoggerOptions options;

		private LogFile logFile;

		private Queue<LogEntry> entries;

		/// <summary>
		/// Volatile so the worker sees the write from Stop without taking a lock.
		/// </summary>
		private volatile bool running;

		/// <summary>
		/// Set when the queue goes from empty to one entry, and reset by the worker in the same
		/// locked block that empties the queue.
		/// </summary>
		private ManualResetEvent entriesAvailable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageLogger(LoggerOptions options)
		{
			this.options = options;
			logFile = new LogFile("messages");
			entries = new Queue<LogEntry>();
			running = false;
			entriesAvailable = new ManualResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			running = true;
			ThreadPool.QueueUserWorkItem(ProcessQueue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Stop()
		{
			running = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Log(MessageDirection direction, Message message)
		{
			if (!options.Enabled)
			{
				return;
			}
			if (options.MessageFilter.IsEnabled(message.Type))
			{
				bool lockTaken = false;
				Queue<LogEntry> lockObject = null;
				try
				{
					Monitor.Enter(lockObject = entries, ref lockTaken);
					entries.Enqueue(new LogEntry(DateTime.Now, direction, options.MessageFilter.GetName(message.Type), message));
					// Only the first entry after a drain sets the event; later entries find it
					// already set, because the reset happens under the lock together with the
					// clear.
					if (entries.Count == 1)
					{
						entriesAvailable.Set();
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(lockObject);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessQueue(object state)
		{
			try
			{
				JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
				JavaScriptConverter[] converters = new JavaScriptConverter[1];
				JavaScriptConverter javaScriptConverter = new FieldSetConverter();
				converters[0] = javaScriptConverter;
				javaScriptSerializer.RegisterConverters(converters);
				while (running)
				{
					// The 100 ms timeout lets the loop recheck running, so Stop takes effect even
					// when no messages arrive.
					if (!entriesAvailable.WaitOne(TimeSpan.FromMilliseconds(100.0)))
					{
						continue;
					}
					bool lockTaken = false;
					Queue<LogEntry> lockObject = null;
					LogEntry[] pending;
					try
					{
						Monitor.Enter(lockObject = entries, ref lockTaken);
						// Copying and clearing under the lock keeps the lock short, so
						// serialization and file writes run without blocking Log.
						pending = entries.ToArray();
						entries.Clear();
						entriesAvailable.Reset();
					}
					finally
					{
						if (lockTaken)
						{
							Monitor.Exit(lockObject);
						}
					}
					foreach (LogEntry entry in pending)
					{
						try
						{
							string format = "{0};{1};{2};{3}";
							object[] args = new object[4];
							DateTime dateTime = entry.Time;
							args[0] = dateTime;
							MessageDirection messageDirection = entry.Direction;
							args[1] = messageDirection;
							string typeName = entry.TypeName;
							args[2] = typeName;
							Message message = entry.Message;
							string json = javaScriptSerializer.Serialize(message);
							args[3] = json;
							// Builds one semicolon-separated line of time, direction, type name
							// and the message as JSON, with FieldSetConverter handling FieldSet
							// values; a failure on one entry is swallowed so the rest are still
							// written.
							string line = string.Format(format, args);
							logFile.WriteLine(line, false);
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
		}
	}
}
