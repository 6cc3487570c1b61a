using System;
using System.IO;

namespace DrameTix
{
    /// <summary>
    /// A text log in the installation's log folder. A name without an extension gets ".log".
    /// </summary>
    public class LogFile
    {
        private StreamWriter writer;

        public LogFile(string name)
        {
            if (!Path.HasExtension(name))
                name += ".log";
            DirectoryInfo logDir = Framework.Installation.LogDir;
            logDir.Create();
            // Shared, so a writer still closing the log doesn't keep the next one from opening it.
            this.writer = new StreamWriter(new FileStream(Path.Combine(logDir.FullName, name), FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
            this.writer.AutoFlush = true;
        }

        /// <summary>
        /// Appends one line; with addTime the line starts with the current time.
        /// </summary>
        public void WriteLine(string text, bool addTime)
        {
            lock (this)
            {
                if (this.name != null && DateTime.Now >= this.hour.AddHours(1))
                    this.OpenHour();
                if (this.writer == null)
                    return;
                if (addTime)
                    this.writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", Clock.Now, text);
                else
                    this.writer.WriteLine(text);
            }
        }

        public void Close()
        {
            lock (this)
            {
                if (this.writer != null)
                {
                    this.writer.Close();
                    this.writer = null;
                }
                this.name = null;
            }
        }

        private string name;
        private DateTime hour;

        /// <summary>
        /// A log that starts a new file each hour, named after it ("name_yyyyMMdd_HH.log").
        /// </summary>
        public LogFile(string name, NewLogSchedule schedule)
        {
            this.name = name;
        }

        private void OpenHour()
        {
            if (this.writer != null)
                this.writer.Close();
            this.hour = DateTime.Today.AddHours(DateTime.Now.Hour);
            this.writer = new LogFile(this.name + this.hour.ToString("_yyyyMMdd_HH")).writer;
        }
    }
}
