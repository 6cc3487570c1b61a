namespace DrameTix.CX
{
	/// <summary>
	/// The provider's hidden strings. The texts are not in the repository: each key gives a
	/// placeholder made only of the key ("S36").
	/// </summary>
	internal static class MessageCatalog
	{
		internal static string GetString(int key)
		{
			return "S" + key;
		}
	}
}
