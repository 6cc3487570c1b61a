namespace DrameTix
{
    public enum TraceLevel
    {
        Error,
    }

    /// <summary>
    /// The framework's trace: lines go to the listeners of System.Diagnostics.Trace. Errors, the
    /// one level there is, are always traced.
    /// </summary>
    public static class Trace
    {
        public static bool IsLevelEnabled(TraceLevel level)
        {
            return true;
        }

        public static void WriteLine(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
