namespace DrameTix.Data
{
    /// <summary>
    /// Which object IDataSeries.IndexOf gives for a time: one of exactly that time, the closest
    /// at or before it, or the closest at or after it.
    /// </summary>
    public enum SearchOption
    {
        EXACT,
        CLOSEST_LEFT,
        CLOSEST_RIGHT
    }
}
