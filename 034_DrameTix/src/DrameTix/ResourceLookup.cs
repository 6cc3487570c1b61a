namespace StringTables
{
    /// <summary>
    /// The hidden strings of the core's settings XML. The texts are not in the repository: each
    /// key gives a placeholder made only of the key ("S1850").
    /// </summary>
    internal static class ResourceLookup
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
