namespace StringPool
{
    /// <summary>
    /// The provider's hidden strings. The texts are not in the repository: each key gives a
    /// placeholder made only of the key ("S3072").
    /// </summary>
    internal static class Strings
    {
        public static string GetString(int key)
        {
            return "S" + key;
        }
    }
}
