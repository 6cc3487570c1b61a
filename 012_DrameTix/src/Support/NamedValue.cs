/*
 * Pairs a name with a string value: ToString returns the name rather than the value, and Value()
 * returns the value, both exactly as passed to the constructor.
 */
namespace Support
{
	using System.Runtime;
	using System.Runtime.CompilerServices;

	internal class NamedValue
	{
		private string name;

		private string value;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NamedValue(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Value()
		{
			return this.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return this.name;
		}
	}
}
