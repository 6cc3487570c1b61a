namespace Lookup
{
    /// <summary>
    /// The hidden strings of part 017 (stream and table names, formats, labels). The texts are not
    /// in the repository: each key gives a placeholder made only of the key ("S4642"), under each
    /// name the callers use.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }

        internal static string Get(int key)
        {
            return GetString(key);
        }
    }
}
