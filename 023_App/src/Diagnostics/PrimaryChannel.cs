namespace Diagnostics
{
    /// <summary>
    /// Order record for CSE: the CompactSettings layout under code C.
    /// </summary>
    internal class PrimaryChannel : App.Settings.Compact.CompactSettings
    {
        public PrimaryChannel() : base("C")
        {
        }
    }
}
