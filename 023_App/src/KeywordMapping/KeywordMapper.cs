namespace KeywordMapping
{
	internal class KeywordMapper
	{
		/// <summary>
		/// The table of system event keywords is not in the repository, so every code comes back
		/// as given, as the other translators return the codes they do not list.
		/// </summary>
		public static string MapKeyword(string source)
		{
			return source;
		}
	}
}
