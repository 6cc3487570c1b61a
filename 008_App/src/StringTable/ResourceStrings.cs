namespace StringTable
{
	/// <summary>
	/// The hidden strings of the QuantRouter provider. The texts are not in the repository: each
	/// key gives a placeholder made only of the key ("S340").
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string GetString(int key)
		{
			return "S" + key;
		}
	}
}
