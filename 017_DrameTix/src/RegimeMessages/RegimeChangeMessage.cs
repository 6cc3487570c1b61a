/*
 * An order-params message built with message type id 39; it keeps all four setters unchanged.
 */
using System.Runtime.CompilerServices;
using KeyModels;
using OrderParamsMessages;

namespace RegimeMessages
{
	internal class RegimeChangeMessage : OrderParamsMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RegimeChangeMessage() : base(39u)
		{
		}
	}
}
