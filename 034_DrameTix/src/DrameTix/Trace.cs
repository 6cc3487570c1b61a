using System;

namespace DrameTix
{
    public enum TraceLevel
    {
        Off = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Verbose = 4,
    }

    /// <summary>
    /// The framework's trace: lines go to the listeners of System.Diagnostics.Trace when the
    /// level asked for is enabled.
    /// </summary>
    public static class Trace
    {
        private static TraceLevel traceLevel = TraceLevel.Error;

        public static TraceLevel TraceLevel
        {
            get { return traceLevel; }
            set { traceLevel = value; }
        }

        public static bool IsLevelEnabled(TraceLevel level)
        {
            return level != TraceLevel.Off && level <= traceLevel;
        }

        public static void WriteLine(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
