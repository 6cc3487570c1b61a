/*
 * Presents one FIX field as a read-only property-grid entry under a given category. The component
 * argument is ignored, and every read goes to the wrapped field.
 */
using System;
using System.ComponentModel;
using DrameTix.FIX;

namespace FixFieldDescriptors
{
	internal partial class FixFieldDescriptor : PropertyDescriptor
	{
		private FIXField field;

		private string category;

		/// <summary>
		/// The property is named after the field's tag.
		/// </summary>
		public FixFieldDescriptor(FIXField field, string category) : base(EFIXField.ToString(field.Tag), null)
		{
			this.field = field;
			this.category = category;
		}

        public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get
			{
				return typeof(FIXField);
			}
		}

        /// <summary>
        /// Returns the wrapped field's current value, whatever component is passed.
        /// </summary>
        public override object GetValue(object component)
		{
			return this.field.GetValue();
		}

		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public override Type PropertyType
		{
			get
			{
				// Uses the runtime type of the current value, so the value must be non-null;
				// AddFields checks this when it creates the descriptor.
				return this.field.GetValue().GetType();
			}
		}

		public override void ResetValue(object component)
		{
		}

        /// <summary>
        /// Does nothing, consistent with IsReadOnly returning true.
        /// </summary>
        public override void SetValue(object component, object value)
		{
		}

        public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override string Category
		{
			get
			{
				return this.category;
			}
		}
	}
}
