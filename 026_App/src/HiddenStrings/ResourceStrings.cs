namespace HiddenStrings
{
	/// <summary>
	/// The hidden strings of part 026. The texts are not in the repository: each key gives a
	/// placeholder made only of the key ("S1142").
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string GetString(int key)
		{
			return "S" + key;
		}
	}
}
