using System;
using System.Collections.Generic;
using System.Threading;

namespace DrameTix
{
    public delegate void ReminderEventHandler(ReminderEventArgs e);

    public class ReminderEventArgs : EventArgs
    {
        private DateTime signalTime;
        private object data;

        public ReminderEventArgs(DateTime signalTime, object data)
        {
            this.signalTime = signalTime;
            this.data = data;
        }

        /// <summary>
        /// The time the reminder was registered for.
        /// </summary>
        public DateTime SignalTime
        {
            get { return this.signalTime; }
        }

        public object Data
        {
            get { return this.data; }
        }
    }

    /// <summary>
    /// The framework's time, and reminders that call a handler once at a given time.
    /// </summary>
    public static class Clock
    {
        private class Reminder
        {
            public ReminderEventHandler Handler;
            public DateTime Time;
            public object Data;
            public Timer Timer;
        }

        private static readonly List<Reminder> reminders = new List<Reminder>();

        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Calls the handler once at the given time, on a thread-pool thread; a time already past
        /// calls it at once.
        /// </summary>
        public static void AddReminder(ReminderEventHandler handler, DateTime time, object data)
        {
            Reminder reminder = new Reminder();
            reminder.Handler = handler;
            reminder.Time = time;
            reminder.Data = data;
            lock (reminders)
            {
                reminders.Add(reminder);
                reminder.Timer = new Timer(OnTimer, reminder, DueTime(time), Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// The wait until the time, at most a day: a timer can't wait much longer than 49 days, so
        /// a later reminder waits again when its timer fires.
        /// </summary>
        private static TimeSpan DueTime(DateTime time)
        {
            TimeSpan due = time - Now;
            if (due < TimeSpan.Zero)
                return TimeSpan.Zero;
            return due > TimeSpan.FromDays(1) ? TimeSpan.FromDays(1) : due;
        }

        /// <summary>
        /// Removes every pending reminder of this handler.
        /// </summary>
        public static void RemoveReminder(ReminderEventHandler handler)
        {
            lock (reminders)
            {
                for (int i = reminders.Count - 1; i >= 0; i--)
                {
                    if (reminders[i].Handler == handler)
                    {
                        reminders[i].Timer.Dispose();
                        reminders.RemoveAt(i);
                    }
                }
            }
        }

        private static void OnTimer(object state)
        {
            Reminder reminder = (Reminder)state;
            lock (reminders)
            {
                // A reminder removed before its time does not fire.
                if (!reminders.Contains(reminder))
                    return;
                // The timer may fire a little before Now reaches the time; it then waits again.
                if (Now < reminder.Time)
                {
                    reminder.Timer.Change(DueTime(reminder.Time) + TimeSpan.FromMilliseconds(1), Timeout.InfiniteTimeSpan);
                    return;
                }
                reminders.Remove(reminder);
                reminder.Timer.Dispose();
            }
            reminder.Handler(new ReminderEventArgs(reminder.Time, reminder.Data));
        }
    }
}
