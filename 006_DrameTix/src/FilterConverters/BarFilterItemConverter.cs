/*
 * Type converter that lets the bar filter expand into its properties in a property grid while
 * showing its collapsed text as an empty string.
 */
using System;
using System.ComponentModel;
using DrameTix.Simulation;

namespace FilterConverters
{
    internal class BarFilterItemConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            // Ignores the value, culture and destination type, so every conversion yields an empty
            // string.
            return "";
        }

    }
}
