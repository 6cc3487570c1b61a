namespace DrameTix
{
    /// <summary>
    /// When a log file starts a new file.
    /// </summary>
    public enum NewLogSchedule
    {
        Hourly
    }
}
