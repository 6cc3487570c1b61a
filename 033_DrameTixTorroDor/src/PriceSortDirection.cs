/*
 * Picks whether PriceComparer sorts prices lowest first or highest first.
 */
namespace DrameTix.TorroDor
{
	internal enum PriceSortDirection
	{
		Ascending = 0,
		Descending = 1
	}
}
