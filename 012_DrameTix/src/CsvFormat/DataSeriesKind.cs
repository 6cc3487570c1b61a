namespace CsvFormat
{
	/// <summary>
	/// The kind of data a series holds, as its name tells it; None for a name that tells none.
	/// </summary>
	internal enum DataSeriesKind
	{
		None,
		NONE = None,
		Trade,
		Quote,
		Bar,
		Daily
	}
}
