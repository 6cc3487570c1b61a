/*
 * Pairs a trade, fixed at construction, with the inherited flag, which the base constructor clears
 * to false before the trade is stored.
 */
using FlagMessages;
using DrameTix.AD.API;
using System.Runtime.CompilerServices;

namespace TradeMessages
{
	internal class TradeHolder : FlagHolder
	{
		private Trade trade;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TradeHolder(Trade trade)
		{
			this.SetTrade(trade);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Trade GetTrade()
		{
			return this.trade;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetTrade(Trade trade)
		{
			this.trade = trade;
		}
	}
}
