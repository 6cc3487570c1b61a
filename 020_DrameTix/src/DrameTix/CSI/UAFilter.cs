namespace DrameTix.CSI
{
	/// <summary>
	/// How a SeriesRecorder treats a date it already holds: 0 skips it, any other value
	/// overwrites it.
	/// </summary>
	public enum UAFilter
	{
	}
}
