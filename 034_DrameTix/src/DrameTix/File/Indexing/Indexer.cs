namespace DrameTix.File.Indexing
{
    /// <summary>
    /// How a series is indexed. A DateTime index keeps the first and last time of every block of
    /// the series in the file's .index, so dates are found without reading the data.
    /// </summary>
    public enum Indexer
    {
        None,
        DateTime
    }
}
