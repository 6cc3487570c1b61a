/*
 * Exposes a read-only int amount on response messages, read from a payload field whose name is
 * fetched from the string table.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using KeyModels;
using ResponseMessages;

namespace AmountMessages
{
	internal class AmountMessage : ResponseMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected AmountMessage(uint id) : base(id)
		{
		}

		public int amount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetField<int>(Lookup.StringTable.GetString(2564));
			}
		}
	}
}
