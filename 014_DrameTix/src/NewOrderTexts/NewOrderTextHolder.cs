/*
 * Adds a text string to the inherited order; both are fixed at construction, and a subclass
 * chooses the text, as CancelRequestHolder passes the cancel request's OrigClOrdID.
 */
using NewOrderHolding;
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace NewOrderTexts
{
	internal class NewOrderTextHolder : OrderHolder
	{
		private string text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected NewOrderTextHolder(NewOrderSingle order, string text)
			: base(order)
		{
			this.SetText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetText()
		{
			return this.text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetText(string text)
		{
			this.text = text;
		}
	}
}
