/*
 * Type converter that lets an object expand in a property grid and renders its collapsed text with
 * the object's own ToString.
 */
using System;
using System.ComponentModel;
using DrameTix.Simulation;

namespace StringConverters
{
    internal class ToStringConverter : ExpandableObjectConverter
    {
        public ToStringConverter()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Ignores culture and destination type, so the text is whatever the value's ToString
            // returns.
            return value.ToString();
        }

    }
}
