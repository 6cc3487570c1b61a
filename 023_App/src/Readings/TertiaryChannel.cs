namespace Readings
{
    /// <summary>
    /// Order record for EDGX: the CompactSettings layout under code G.
    /// </summary>
    internal class TertiaryChannel : App.Settings.Compact.CompactSettings
    {
        public TertiaryChannel() : base("G")
        {
        }
    }
}
