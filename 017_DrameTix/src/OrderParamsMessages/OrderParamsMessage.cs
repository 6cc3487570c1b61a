/*
 * A routed outgoing message with write-only setters for a regime, an order id, an amount and a
 * price. Each setter writes a payload field named from the string table, so the payload must be
 * set first.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using RoutedMessages;
using KeyModels;
using System.Globalization;

namespace OrderParamsMessages
{
	internal class OrderParamsMessage : RoutedMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected OrderParamsMessage(uint id) : base(id)
		{
		}

		public int regime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetField(Lookup.StringTable.GetString(2580), value);
			}
		}

		public long order_id1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetField(Lookup.StringTable.GetString(2596), value);
			}
		}

		public int amount1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetField(Lookup.StringTable.GetString(2618), value);
			}
		}

		public double price1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The price is sent as text formatted with the invariant culture, so 1234.5 is
				// written as "1234.5" and not "1234,5" under a locale that uses a decimal comma.
				this.SetField(Lookup.StringTable.GetString(2636), value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
