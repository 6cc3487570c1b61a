/*
 * Holds one message type's display name and its enabled flag. The name is fixed after
 * construction, while Enabled can be toggled, which is how MessageFilter.SetEnabled switches a
 * type on or off.
 */
using System.Runtime.CompilerServices;

namespace App.Filtering
{
	internal class MessageFilterEntry
	{
		private string name;

		private bool enabled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageFilterEntry(string name, bool enabled)
		{
			Name = name;
			Enabled = enabled;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				name = value;
			}
		}

		public bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enabled = value;
			}
		}
	}
}
