/*
 * A concrete amount-bearing response that passes message type id 110 to its base.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using AmountMessages;

namespace AmountNotices
{
	internal class AmountNotice : AmountMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AmountNotice() : base(110u)
		{
		}
	}
}
