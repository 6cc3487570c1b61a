namespace StatusMappings
{
	internal class StatusTranslator
	{
		/// <summary>
		/// Maps C, H and T to place names; anything else is returned unchanged.
		/// </summary>
		public static string TranslateStatus(string source)
		{
			switch( source)
			{
				case "C": return "Canada";
				case "H": return "Hong Kong";
				case "T": return "Tokyo";
			}

			return source;
		}
	}
}
