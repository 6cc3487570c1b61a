namespace DrameTix
{
    /// <summary>
    /// The bar factories' resource strings. Their texts are not in the repository: each returns a
    /// placeholder made only of its key.
    /// </summary>
    internal static class Resource
    {
        internal static string BarFactory008
        {
            get { return "BarFactory008"; }
        }

        internal static string BarFactory010
        {
            get { return "BarFactory010"; }
        }

        internal static string BarFactory011
        {
            get { return "BarFactory011"; }
        }
    }
}
