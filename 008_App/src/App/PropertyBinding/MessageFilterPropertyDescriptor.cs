/*
 * Exposes one message type of a MessageFilter as a bool property that a property grid can show and
 * toggle. Reads and writes go through IsEnabled and SetEnabled with the stored type id, and the
 * property's name is the one passed in.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DrameTix.QR;

namespace App.PropertyBinding
{
	internal class MessageFilterPropertyDescriptor : PropertyDescriptor
	{
		private int typeId;

		private bool defaultValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageFilterPropertyDescriptor(int typeId, string name, bool defaultValue)
			: base(name, null)
		{
			this.typeId = typeId;
			this.defaultValue = defaultValue;
		}

		/// <summary>
		/// Reset is not offered, and ResetValue below throws if it is called anyway.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeof(MessageFilter);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object GetValue(object component)
		{
			MessageFilter messageFilter = (MessageFilter)component;
			return messageFilter.IsEnabled(typeId);
		}

		public override bool IsReadOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public override Type PropertyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeof(bool);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ResetValue(object component)
		{
			throw new NotSupportedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetValue(object component, object value)
		{
			MessageFilter messageFilter = (MessageFilter)component;
			bool enabled = (bool)value;
			messageFilter.SetEnabled(typeId, enabled);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool ShouldSerializeValue(object component)
		{
			object value = GetValue(component);
			return !value.Equals(defaultValue);
		}
	}
}
