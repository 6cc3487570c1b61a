namespace kuXxoeaWpQrpWtLxT3
{
    internal enum SortDirection
    {
        Ascending,
        Descending,
    }
}
