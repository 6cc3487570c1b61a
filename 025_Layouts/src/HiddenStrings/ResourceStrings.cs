namespace HiddenStrings
{
    /// <summary>
    /// The hidden strings and resource names of the NxCore library. The texts are not in the
    /// repository: each key gives a placeholder made only of the key ("S14").
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int key)
        {
            return "S" + key;
        }

        /// <summary>
        /// Hidden resource names: the name's bytes stand for themselves.
        /// </summary>
        internal static byte[] ComputeHash(byte[] key)
        {
            return key;
        }
    }
}
