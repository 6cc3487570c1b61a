/*
 * Provides exactly two fixed Marker values, Primary and Secondary, each built from its own entry
 * in the resource string table when the class is first used.
 */
using System.Runtime.CompilerServices;
using CodeModel;

namespace Markers
{
	internal class Marker : StringCode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Marker(string code) : base(code)
		{
		}

		/// <summary>
		/// Runs once before either field is first read, and the private constructor leaves these
		/// two as the only instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Marker()
		{
			Marker.Primary = new Marker(ResourceStrings.StringTable.GetResource(916));
			Marker.Secondary = new Marker(ResourceStrings.StringTable.GetResource(922));
		}

		public static readonly Marker Primary;

		public static readonly Marker Secondary;
	}
}
