/*
 * Keeps a string given at construction, and GetText and ToString both return it unchanged; no
 * member changes it afterwards.
 */
using System.Runtime.CompilerServices;

namespace ImportText
{
	internal class TextWrapper
	{
		private string text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextWrapper(string value)
		{
			text = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetText()
		{
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return text;
		}
	}
}
