namespace Resources
{
	/// <summary>
	/// The hidden strings of the CSI provider. The texts are not in the repository: each key gives
	/// a placeholder made only of the key ("S2322").
	/// </summary>
	internal static class Strings
	{
		internal static string Get(int key)
		{
			return "S" + key;
		}
	}
}
