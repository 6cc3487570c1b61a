namespace Telemetry
{
    /// <summary>
    /// Order record for ARCA: the CompactSettings layout under code R.
    /// </summary>
    internal class QuinaryChannel : App.Settings.Compact.CompactSettings
    {
        public QuinaryChannel() : base("R")
        {
        }
    }
}
