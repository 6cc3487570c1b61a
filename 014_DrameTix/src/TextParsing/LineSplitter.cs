/*
 * Splits text into lines on a separator string taken from resource 0, dropping empty entries so
 * that blank lines and a trailing separator produce no line.
 */
namespace TextParsing
{
    using System;

    internal class LineSplitter
    {
        private string text;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LineSplitter(string text)
        {
            this.text = text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] SplitLines()
        {
            string[] separators = new string[] { ResourceStrings.StringTable.GetResource(0) };
            return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
