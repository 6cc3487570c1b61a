namespace StringTable
{
    /// <summary>
    /// The hidden strings of the shared dialogs. The texts are not in the repository: each key
    /// gives a placeholder made only of the key ("S26362"), under each name the callers use.
    /// </summary>
    internal static class StringLookup
    {
        internal static string Get(int key)
        {
            return "S" + key;
        }

        internal static string GetString(int key)
        {
            return Get(key);
        }
    }
}
