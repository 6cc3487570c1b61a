namespace StringTable
{
    /// <summary>
    /// The provider's hidden strings. The texts are not in the repository: each key gives a
    /// placeholder made only of the key ("S182").
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
