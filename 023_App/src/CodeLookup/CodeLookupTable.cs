namespace CodeLookup
{
	internal class CodeLookupTable
	{
		/// <summary>
		/// The table of system event codes is not in the repository, so every code comes back
		/// as given, as the other translators return the codes they do not list.
		/// </summary>
		public static string LookupCode(string source)
		{
			return source;
		}
	}
}
