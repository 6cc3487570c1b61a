/*
 * Wraps one reflected public property of a data object as a PropertyDescriptor, so a property grid
 * reads and writes it through reflection on whatever component it is handed. The value given at
 * construction serves only as the baseline for ShouldSerializeValue, and reset is not supported.
 */
namespace DataObjectProperties
{
    using DrameTix.Data;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal partial class DataObjectPropertyDescriptor : PropertyDescriptor
    {
        private PropertyInfo property;
        private object defaultValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataObjectPropertyDescriptor(PropertyInfo property, object defaultValue) : base(property.Name, null)
        {
            this.property = property;
            this.defaultValue = defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object component)
        {
            // Returning false keeps the grid from offering reset, because ResetValue below only
            // throws.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object component)
        {
            return this.property.GetValue(component, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object component)
        {
            throw new Exception(StringTable.StringLookup.GetString(0xb6a));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object component, object value)
        {
            this.property.SetValue(component, value, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object component)
        {
            // Example: a descriptor built when the value was 10 returns true once the object holds
            // 11, and false again at 10.
            return !object.Equals(this.defaultValue, this.GetValue(component));
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(IDataObject);
            }
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A getter-only property shows as read-only, and the grid then does not call
                // SetValue for it.
                return !this.property.CanWrite;
            }
        }
        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.property.PropertyType;
            }
        }
        public override string Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Every instance uses the same lookup, so all these properties fall into one
                // category.
                return StringTable.StringLookup.GetString(0xbc4);
            }
        }
    }
}
