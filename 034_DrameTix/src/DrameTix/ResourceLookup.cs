namespace StringTables
{
    /// <summary>
    /// The hidden strings of the core's settings XML. The texts are not in the repository: each
    /// key gives a placeholder made only of the key ("S1850"), under each name the callers use.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static string pScojX6ue0(int key)
        {
            return "S" + key;
        }

        internal static string GetString(int key)
        {
            return pScojX6ue0(key);
        }
    }
}
