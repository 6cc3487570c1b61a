namespace X50LnfxWvR2d8yKUFO
{
    internal enum SortDirection
    {
        Ascending,
        Descending,
    }
}
