namespace oxYPI9xDBVJEoUZFsZ
{
    internal enum SortDirection
    {
        Ascending,
        Descending,
    }
}
