namespace Ordering
{
    /// <summary>
    /// The order of a book side's prices.
    /// </summary>
    internal enum SortDirection
    {
        Ascending,
        Descending,
    }
}
