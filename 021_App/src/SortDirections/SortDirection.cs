/*
 * An enum naming two sort orders, ascending and descending, of values.
 */
namespace SortDirections
{
    internal enum SortDirection
    {
        Ascending,
        Descending,
    }
}
