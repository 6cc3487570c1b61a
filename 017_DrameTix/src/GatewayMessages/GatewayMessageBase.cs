/*
 * Wraps a CP2BLMessage payload together with a numeric message type that is fixed at construction,
 * and gives subclasses typed access to named payload fields. SetPayload must run before SetField
 * or GetField, since both go straight to the stored payload.
 */
using System.Runtime.CompilerServices;
using P2ClientGateMTA;
using KeyModels;

namespace GatewayMessages
{
	internal class GatewayMessageBase
	{
		private CP2BLMessage payload;

		private uint m_type;
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected GatewayMessageBase(uint id)
		{
			this.P2_Type = id;
		}

		public uint P2_Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.m_type = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CP2BLMessage GetPayload()
		{
			return this.payload;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetPayload(CP2BLMessage m)
		{
			this.payload = m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetField(string name, object value)
		{
			this.payload.set_Field(name, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetField<T>(string name)
		{
			// The value is cast from object, so a stored value whose runtime type is not T throws
			// an InvalidCastException instead of being converted.
			return (T)((object)this.payload.get_Field(name));
		}
	}
}
