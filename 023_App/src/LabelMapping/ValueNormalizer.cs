namespace LabelMapping
{
	internal class ValueNormalizer
	{
		/// <summary>
		/// The table of status labels is not in the repository, so every code comes back
		/// as given, as the other translators return the codes they do not list.
		/// </summary>
		public static string MapLabel(string source)
		{
			return source;
		}
	}
}
