namespace DrameTix.GS
{
    /// <summary>
    /// The hidden strings of part 007 (names, server address, method and message formats). The
    /// texts are not in the repository: each key gives a placeholder made only of the key ("S42").
    /// </summary>
    internal static class Messages
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
