/*
 * The base for outgoing messages; attaching a payload also stamps header fields into it.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using P2ClientGateMTA;
using GatewayMessages;
using KeyModels;

namespace RoutedMessages
{
	internal class RoutedMessage : GatewayMessageBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected RoutedMessage(uint id) : base(id)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDestination(string value)
		{
			GetPayload().DestAddr = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetPayload(CP2BLMessage m)
		{
			// The base call must come first, because SetField writes into the stored payload. Two
			// fields are then stamped: a fixed name and value pair from the string table, and
			// P2_Type.
			base.SetPayload(m);
			this.SetField(Lookup.StringTable.GetString(2448), Lookup.StringTable.GetString(2474));
			this.SetField(Lookup.StringTable.GetString(2496), base.P2_Type);
		}
	}
}
