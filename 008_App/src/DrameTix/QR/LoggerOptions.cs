/*
 * Holds the logger's on/off switch and its MessageFilter, and turns both into one string and back.
 * SaveState joins Enabled and the filter's enabled-id list with a U+0001 separator, and
 * RestoreState splits on that separator and applies only the parts that are present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameTix.QR
{
	public class LoggerOptions
	{
		private bool enabled;

		private MessageFilter messageFilter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoggerOptions()
		{
			Enabled = false;
			MessageFilter = new MessageFilter();
		}

		[DefaultValue(false)]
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

		[DisplayName("Messages")]
		public MessageFilter MessageFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return messageFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				messageFilter = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string SaveState()
		{
			List<string> list = new List<string>();
			// For example, enabled with types 3 and 7 on saves "True", then U+0001, then "3,7".
			list.Add(Enabled.ToString());
			list.Add(MessageFilter.GetEnabledIds());
			char c = '\u0001';
			return string.Join(c.ToString(), list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RestoreState(string state)
		{
			try
			{
				string text = state;
				char[] separator = new char[1] { '\u0001' };
				string[] array = text.Split(separator);
				bool result;
				// An unparsable first part leaves Enabled unchanged, and a missing second part
				// leaves the filter as it was; a null state throws inside the try and is ignored.
				if (array.Length != 0 && bool.TryParse(array[0], out result))
				{
					Enabled = result;
				}
				if (array.Length > 1)
				{
					MessageFilter.ParseEnabledIds(array[1]);
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return string.Format("Enabled: {0}, Filter: {1}", Enabled, MessageFilter);
		}
	}
}
