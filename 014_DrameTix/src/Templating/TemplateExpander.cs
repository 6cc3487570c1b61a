/*
 * Fills a text template from named values in two passes. Render first expands blocks delimited by
 * braces, choosing text inside each block by a named value. It then replaces the remaining tags
 * found between angle brackets with their values, or removes them when no value exists. The
 * dictionary returned by Values is shared state that callers fill before rendering, and Result
 * holds the last rendered text.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace Templating
{
	internal class TemplateExpander
	{
		public StringDictionary Values()
		{
			return this.values;
		}

		public string Result()
		{
			return this.result;
		}

		private static bool FindEnclosed(string text, char open, char close, out string inner)
		{
			return TemplateExpander.FindEnclosed(text, open, close, out inner, 0);
		}

		/// <summary>
		/// Returns the text between the first open character at or after start and its matching
		/// close, counting nested pairs; for "a{b{c}d}e" this gives "b{c}d". A missing or
		/// unbalanced opener gives false with inner left empty.
		/// </summary>
		private static bool FindEnclosed(string text, char open, char close, out string inner, int start)
		{
			string part = text.Substring(start, text.Length - start);
			inner = "";
			int begin = part.IndexOf(open);
			if (begin < 0)
			{
				return false;
			}
			int i;
			begin = (i = begin + 1);
			int depth = 1;
			int length = part.Length;
			while (i < length)
			{
				if (part[i] == close)
				{
					depth--;
					if (depth == 0)
					{
						break;
					}
				}
				if (part[i] == open)
				{
					depth++;
				}
				i++;
			}
			if (depth == 0)
			{
				inner = part.Substring(begin, i - begin);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces up to count occurrences from left to right; each next search resumes where the
		/// last replacement began.
		/// </summary>
		private static string ReplaceOccurrences(string text, string pattern, string replacement, int count)
		{
			int position = 0;
			for (int i = count; i > 0; i--)
			{
				position = text.IndexOf(pattern, position);
				if (position < 0)
				{
					break;
				}
				text = text.Substring(0, position) + replacement + text.Substring(position + pattern.Length, text.Length - position - pattern.Length);
			}
			return text;
		}

		private string ExpandBlocks(string str)
		{
			string body;
			string text = str;
			// Each pass takes the first outermost brace block, and the pass replaces every copy of
			// that block's pattern in text.
			while (TemplateExpander.FindEnclosed(text, '{', '}', out body, 0))
			{
				string pattern = ResourceStrings.StringTable.GetResource(838) + body + ResourceStrings.StringTable.GetResource(844);
				string replacement = "";
				string name;
				if (!TemplateExpander.FindEnclosed(body, '<', '>', out name))
				{
					text = text.Replace(pattern, "");
				}
				else
				{
					// A name missing from the dictionary is matched as an empty value.
					string value = (this.values[name] == null) ? "" : this.values[name];
					body = TemplateExpander.ReplaceOccurrences(body, ResourceStrings.StringTable.GetResource(850) + name + ResourceStrings.StringTable.GetResource(856), "", 1);
					string candidate;
					// Bracketed items are read in pairs of candidate then choice: with items A, B,
					// C and value A the result is B; otherwise the lone trailing C serves as the
					// default. With no match and no default the block becomes empty.
					while (TemplateExpander.FindEnclosed(body, '[', ']', out candidate))
					{
						body = TemplateExpander.ReplaceOccurrences(body, ResourceStrings.StringTable.GetResource(862) + candidate + ResourceStrings.StringTable.GetResource(868), "", 1);
						string choice;
						if (!TemplateExpander.FindEnclosed(body, '[', ']', out choice))
						{
							replacement = candidate;
							break;
						}
						body = TemplateExpander.ReplaceOccurrences(body, ResourceStrings.StringTable.GetResource(862) + choice + ResourceStrings.StringTable.GetResource(868), "", 1);
						if (candidate == value)
						{
							replacement = choice;
							break;
						}
					}
					text = text.Replace(pattern, replacement);
				}
			}
			return text;
		}

		private string ExpandTags(string str)
		{
			string tag;
			string text = str;
			foreach (DictionaryEntry entry in this.values)
			{
				text = text.Replace(ResourceStrings.StringTable.GetResource(850) + entry.Key + ResourceStrings.StringTable.GetResource(856), (string)entry.Value);
			}
			while (TemplateExpander.FindEnclosed(text, '<', '>', out tag))
			{
				text = text.Replace(ResourceStrings.StringTable.GetResource(850) + tag + ResourceStrings.StringTable.GetResource(856), "");
			}
			return text;
		}

		public string Render(string str)
		{
			this.source = str;
			this.result = this.ExpandBlocks(str);
			this.result = this.ExpandTags(this.result);
			return this.result;
		}

		public TemplateExpander()
		{
			this.values = new StringDictionary();
		}

		private StringDictionary values;

		private string source;

		private string result;
	}
}
