namespace HiddenStrings
{
    /// <summary>
    /// The hidden strings of the simulation's forms. Their texts are not in the repository: each
    /// key gives a placeholder made only of the key ("S2242").
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
