namespace Monitoring
{
    /// <summary>
    /// Order record for NSDQ: the CompactSettings layout under code Q.
    /// </summary>
    internal class SecondaryChannel : App.Settings.Compact.CompactSettings
    {
        public SecondaryChannel() : base("Q")
        {
        }
    }
}
