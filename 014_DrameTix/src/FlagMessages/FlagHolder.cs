/*
 * Base class holding one boolean flag, cleared to false by its protected constructor and freely
 * changed afterwards through the public setter.
 */
using System.Runtime.CompilerServices;

namespace FlagMessages
{
	internal class FlagHolder
	{
		private bool flag;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected FlagHolder()
		{
			this.SetFlag(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetFlag()
		{
			return this.flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFlag(bool value)
		{
			this.flag = value;
		}
	}
}
