/*
 * Describes a string property with a fixed value and category. GetValue returns the stored text
 * for any component, and IsReadOnly is always true. ResetValue, SetValue and ComponentType all
 * throw.
 */
namespace ReadOnlyProperties
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using HiddenStrings;

	internal class ReadOnlyPropertyDescriptor : PropertyDescriptor
	{
		private string name;

		private string value;

		private string category;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReadOnlyPropertyDescriptor(string name, string value, string category) : base(name, null)
		{
			this.name = name;
			this.value = value;
			this.category = category;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanResetValue(object component)
		{
			// Returning false tells callers that reset is unavailable, which matches ResetValue
			// throwing.
			return false;
		}

		public override Type ComponentType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Any caller that asks for the component type gets an exception.
				throw new Exception(ResourceStrings.GetString(474));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object GetValue(object component)
		{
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
			throw new Exception(ResourceStrings.GetString(474));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetValue(object component, object value)
		{
			throw new Exception(ResourceStrings.GetString(474));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool ShouldSerializeValue(object component)
		{
			// Returning false means the value is never treated as changed from its default, so it
			// is not persisted.
			return false;
		}

		public override string Category
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.category;
			}
		}
	}
}
