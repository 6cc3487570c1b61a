/*
 * Moves log writing off the caller's thread. Write only stamps its arguments with the current
 * local time into a LogEntry and enqueues it, while the background thread started by the
 * constructor drains the queue in batches, formats each entry and appends one line to the log
 * file. Stop clears the shared volatile flag that ends that loop, after which the file is closed.
 */
using LogEntries;
using System;
using System.Globalization;
using System.Threading;
using DrameTix;
using DrameTix.PS;
namespace AsyncLogging
{
	internal class AsyncLogWriter
	{
		private BlockingQueues.BlockingQueue<LogEntry> queue;
		private volatile bool running;
		private LogFile logFile;
		public AsyncLogWriter()
		{
			this.queue = new BlockingQueues.BlockingQueue<LogEntry>();
			this.logFile = new LogFile(ResourceLookup.Messages.GetString(7812));
			Thread thread = new Thread(new ParameterizedThreadStart(this.ProcessEntries));
			thread.Name = ResourceLookup.Messages.GetString(7830);
			thread.IsBackground = true;
			this.running = true;
			thread.Start();
		}
		public void Write(LogType logType, string format, params object[] args)
		{
			this.queue.Enqueue(new LogEntry(DateTime.Now, logType, format, args));
		}
		public void Stop()
		{
			this.running = false;
		}
		private void ProcessEntries(object state)
		{
			try
			{
				while (this.running)
				{
					// Waits at most 100 ms for entries, so the loop rechecks running at least that
					// often even when nothing is logged.
					LogEntry[] entries = this.queue.DequeueAll(TimeSpan.FromMilliseconds(100.0));
					LogEntry[] array = entries;
					for (int i = 0; i < array.Length; i++)
					{
						try
						{
							LogEntry entry = array[i];
							string text = string.Format(entry.GetFormat(), entry.GetArguments());
							this.logFile.WriteLine(string.Format(CultureInfo.InvariantCulture, ResourceLookup.Messages.GetString(7864), new object[]
							{
								entry.GetTimestamp(),
								entry.GetLogType(),
								text
							}), false);
						}
						catch
						{
						}
					}
				}
				this.logFile.Close();
			}
			catch
			{
			}
		}
	}
}
