/*
 * A routed outgoing message with a write-only long order id, stored under a string-table field
 * name; the setter needs a payload set first.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using RoutedMessages;
using KeyModels;

namespace OrderIdMessages
{
	internal class OrderIdMessage : RoutedMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected OrderIdMessage(uint id) : base(id)
		{
		}

		public long order_id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetField(Lookup.StringTable.GetString(2514), value);
			}
		}
	}
}
