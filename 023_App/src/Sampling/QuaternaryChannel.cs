namespace Sampling
{
    /// <summary>
    /// Order record for EDGEA: the CompactSettings layout under code E.
    /// </summary>
    internal class QuaternaryChannel : App.Settings.Compact.CompactSettings
    {
        public QuaternaryChannel() : base("E")
        {
        }
    }
}
