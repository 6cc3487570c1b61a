namespace Demo.Properties
{
    /// <summary>
    /// The order entry list's resource strings. Their texts are not in the repository: each
    /// returns a placeholder made only of its name.
    /// </summary>
    internal static class Resources
    {
        internal static string DeleteSelected
        {
            get { return "DeleteSelected"; }
        }

        internal static string ConfirmDelete
        {
            get { return "ConfirmDelete"; }
        }
    }
}
