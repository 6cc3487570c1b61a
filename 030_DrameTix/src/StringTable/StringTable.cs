namespace StringTable
{
    /// <summary>
    /// The hidden strings of part 030. The texts are not in the repository: each key gives a
    /// placeholder made only of the key ("S1116").
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
