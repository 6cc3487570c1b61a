namespace DrameTix.Data
{
    /// <summary>
    /// Which object IDataSeries.IndexOf gives for a time: one of exactly that time, or the
    /// closest at or before it.
    /// </summary>
    public enum SearchOption
    {
        EXACT,
        CLOSEST_LEFT
    }
}
