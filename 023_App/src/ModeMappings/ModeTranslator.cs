namespace ModeMappings
{
	internal class ModeTranslator
	{
		/// <summary>
		/// Maps five characters to fixed names or lists; anything else, null included, is returned
		/// unchanged.
		/// </summary>
		public static string TranslateMode(string source)
		{
			switch( source)
			{
				case "2": return "google.com,news";
				case "3": return "deadline-news";
				case "4": return "googlefinance";
				case "C": return "Canada";
				case "T": return "Tokyo";
			}

			return source;
		}
	}
}
