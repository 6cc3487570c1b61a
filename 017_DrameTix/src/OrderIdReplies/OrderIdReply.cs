/*
 * A response with a read-only long order id, read from the same string-table field name that the
 * order-params message writes its order id to.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using KeyModels;
using ResponseMessages;

namespace OrderIdReplies
{
	internal class OrderIdReply : ResponseMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected OrderIdReply(uint id) : base(id)
		{
		}

		public long order_id1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetField<long>(Lookup.StringTable.GetString(2596));
			}
		}
	}
}
