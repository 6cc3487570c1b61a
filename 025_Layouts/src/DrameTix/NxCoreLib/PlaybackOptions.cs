using System;

namespace DrameTix.NxCoreLib
{
    /// <summary>
    /// What TapeFile.Play hands on: the trades and quotes (Trades, Quotes) of the symbols given
    /// (all when Symbols is null), from BeginTime to EndTime of the day, both included (no bound
    /// where null).
    /// </summary>
    public class PlaybackOptions
    {
        public string[] Symbols { get; set; }

        public bool Trades { get; set; }

        public bool Quotes { get; set; }

        public TimeSpan? BeginTime { get; set; }

        public TimeSpan? EndTime { get; set; }
    }
}
