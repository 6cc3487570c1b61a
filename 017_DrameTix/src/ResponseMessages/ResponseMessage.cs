/*
 * The base for incoming replies. It reads an int code and a string message from payload fields
 * named in the string table. Both getters need a payload already set, and they cast the stored
 * value directly.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using GatewayMessages;
using KeyModels;

namespace ResponseMessages
{
	internal class ResponseMessage : GatewayMessageBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ResponseMessage(uint id) : base(id)
		{
		}

		public int code
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetField<int>(Lookup.StringTable.GetString(2534));
			}
		}

		public string message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetField<string>(Lookup.StringTable.GetString(2546));
			}
		}
	}
}
