namespace DrameTix.File.Indexing
{
    /// <summary>
    /// Whether a series' index matches its data. An index found missing or out of step with the
    /// series when the file is opened is Invalid until the series is reindexed. A series without
    /// an indexer has nothing to be out of step, so it reports Valid.
    /// </summary>
    public enum IndexStatus
    {
        Valid,
        Invalid
    }
}
