/*
 * Lets a PropertyGrid show one data object as a flat list: two read-only entries built from its
 * position and its DateTime, then each public property that carries a ViewAttribute. Attribute,
 * name, converter, editor and event queries go to TypeDescriptor for the wrapped object.
 * GetProperties builds its own collection once and caches it. GetDefaultProperty reads that cache,
 * so it needs GetProperties to have run first. GetPropertyOwner returns the wrapped object, so
 * edits land on it rather than on this wrapper.
 */
namespace DataObjectDescriptors
{
    using DataObjectProperties;
    using DrameTix.Data;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class DataObjectTypeDescriptor : ICustomTypeDescriptor
    {
        private IDataObject dataObject;
        /// <summary>
        /// Shown only as text; the caller supplies it, and it is not read from the data object.
        /// </summary>
        private int position;
        private PropertyDescriptorCollection properties;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataObjectTypeDescriptor(IDataObject dataObject, int position)
        {
            this.dataObject = dataObject;
            this.position = position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptor GetDefaultProperty()
        {
            // Indexes 0 and 1 always hold the two constant entries, so a count above 2 means at
            // least one ViewAttribute property exists; with three such properties the count is 5,
            // and the first of them in reflection order is returned.
            if (this.properties.Count > 2)
            {
                return this.properties[2];
            }
            return TypeDescriptor.GetDefaultProperty(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this.dataObject, editorBaseType, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this.dataObject, attributes, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this.dataObject, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes filter is not applied; whatever the first call builds is returned to
            // every later caller.
            if (this.properties == null)
            {
                this.properties = new PropertyDescriptorCollection(null);
                this.properties.Add(new ConstantProperties.ConstantPropertyDescriptor(StringTable.StringLookup.GetString(0xbdc), this.position.ToString()));
                // Both constant values become strings here, so a later change to DateTime does not
                // show in this entry.
                this.properties.Add(new ConstantProperties.ConstantPropertyDescriptor(StringTable.StringLookup.GetString(0xbf0), this.dataObject.DateTime.ToString()));
                foreach (PropertyInfo info in this.dataObject.GetType().GetProperties())
                {
                    object[] customAttributes = info.GetCustomAttributes(typeof(ViewAttribute), true);
                    if (customAttributes.Length > 0)
                    {
                        // The value read now becomes the descriptor's default, so
                        // ShouldSerializeValue compares against what the object held when the grid
                        // first asked.
                        this.properties.Add(new DataObjectPropertyDescriptor(info, info.GetValue(this.dataObject, null)));
                    }
                }
            }
            return this.properties;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties()
        {
            return this.GetProperties(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this.dataObject;
        }
    }
}
