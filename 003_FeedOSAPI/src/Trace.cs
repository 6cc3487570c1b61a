namespace FeedOSAPI
{
    /// <summary>
    /// Holds only the trace-level enum. The private constructor prevents instances.
    /// </summary>
    public class Trace
    {
        private Trace() {}

        /// <summary>
        /// in the log according to &lt;debug_level/&gt;
        /// Fatal = last log entry and then fatal error
        /// (feed_client_api is in panic mode).
        /// </summary>
        public enum FEEDOS_TRACE_LEVEL
        {
            /// <summary>
            /// Higher values are more severe. Debug levels are negative, and Scope at -16 sits
            /// below FullDebug.
            /// </summary>
            FEEDOS_TRACE_LEVEL_Fatal = 3,
            FEEDOS_TRACE_LEVEL_Critical = 2,
            FEEDOS_TRACE_LEVEL_Warning = 1,
            FEEDOS_TRACE_LEVEL_Info = 0,
            FEEDOS_TRACE_LEVEL_Debug = -1,
            FEEDOS_TRACE_LEVEL_MoreDebug = -2,
            FEEDOS_TRACE_LEVEL_FullDebug = -3,
            FEEDOS_TRACE_LEVEL_Scope = -16

        }
    }
}
