/*
 * Maps three one-character codes to fixed strings, and returns any other input, null included,
 * unchanged.
 */
namespace CodeMappings
{
	internal class CodeTranslator
	{
		public static string TranslateCode(string source)
		{
			switch( source)
			{
				case "1": return "google.com,news";
				case "a": return "arstechnica";
				case "*": return "all";
			}

			return source;
		}
	}
}
