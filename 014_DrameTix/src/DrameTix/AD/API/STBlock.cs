/*
 * Reads the server time from a system-mode table reply: column 0 of the first row, parsed as a
 * date with a default DateField.
 */
using TableReplies;
using System;
using System.Runtime.CompilerServices;
using DateFields;

namespace DrameTix.AD.API
{
	internal class STBlock : TableReply
	{
		public STBlock() : base(ReplyModes.ReplyMode.System, ResourceStrings.StringTable.GetResource(5756))
		{
		}

		public DateTime ServerTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetFirstRow().GetDate(0, default(DateField));
			}
		}
	}
}
