/*
 * A concrete amount-bearing response, the same as the notice except that its type id is 102.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using AmountMessages;

namespace AmountResponses
{
	internal class AmountResponse : AmountMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AmountResponse() : base(102u)
		{
		}
	}
}
