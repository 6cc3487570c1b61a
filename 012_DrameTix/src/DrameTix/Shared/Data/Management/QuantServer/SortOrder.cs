namespace DrameTix.Shared.Data.Management.QuantServer
{
    /// <summary>
    /// The order in which a column sorts the list's rows.
    /// </summary>
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
