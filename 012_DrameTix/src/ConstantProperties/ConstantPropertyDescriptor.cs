/*
 * Exposes a fixed name and string value as a read-only, string-typed property descriptor, so a
 * property grid or other TypeDescriptor consumer can show constant text under the "ClientKey"
 * category. The constructor stores both strings, and later reads return them whatever component is
 * passed in.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ConstantProperties
{
	internal class ConstantPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Returned as DisplayName; the same string is also passed to the base constructor as the
		/// property name.
		/// </summary>
		private string name;

		private string value;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstantPropertyDescriptor(string name, string value) : base(name, null)
		{
			this.name = name;
			this.value = value;
		}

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
				throw new Exception("method or operation is not implemented.");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object GetValue(object component)
		{
			// The component argument is ignored, so every component reports the same stored
			// string.
			return this.value;
		}

		public override bool IsReadOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public override Type PropertyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeof(string);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ResetValue(object component)
		{
			throw new Exception("method or operation is not implemented.");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetValue(object component, object newValue)
		{
			throw new Exception("method or operation is not implemented.");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool ShouldSerializeValue(object component)
		{
			// False here, together with IsReadOnly, marks the value as neither editable nor worth
			// persisting.
			return false;
		}

		public override string DisplayName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
		}

		public override string Category
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return "ClientKey";
			}
		}
	}
}
