namespace ResourceStrings
{
    /// <summary>
    /// The hidden strings of part 014 (names, labels, formats and the protocol's texts). The texts
    /// are not in the repository: each key gives a placeholder made only of the key ("S1006").
    /// </summary>
    internal static class StringTable
    {
        internal static string GetResource(int key)
        {
            return "S" + key;
        }
    }
}
