/*
 * Holds one FIX field as a tag with a typed value. The abstract base keeps the tag and reports its
 * FIXType, and each of the six subclasses holds one value type: string, char, int, double,
 * DateTime or bool. GetValue returns the value boxed, so ToInvariantString can format any subclass
 * the same way. The static Field goes the other way, building the subclass that matches a FIXType
 * from text. Text written by ToInvariantString parses back through Field with invariant set to
 * true, because both sides then use the invariant culture.
 */
using System;
using System.Globalization;

namespace DrameTix.FIX
{
    /// <summary>
    /// One tagged value of a FIX message or group. The typed subclasses hold the value.
    /// </summary>
    [Serializable]
    public abstract class FIXField
    {
        protected FIXField(int tag)
        {
            // The tag is set only here because its setter is private, so it keeps matching the key
            // under which FIXGroup.AddField stored the field.
            Tag = tag;
        }

        public int Tag { get; private set; }

        public abstract FIXType FIXType { get; }

        public abstract object GetValue();

        /// <summary>
        /// The value as text in the invariant culture, as Field reads it back.
        /// </summary>
        public string ToInvariantString()
        {
            // Formats the boxed value in the invariant culture, so a double 1.5 gives "1.5" even
            // where the current culture writes "1,5", and a string field holding null gives an
            // empty string.
            return Convert.ToString(GetValue(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A field of the type from its value as text, read in the invariant culture or the
        /// current one.
        /// </summary>
        public static FIXField Field(FIXType type, int tag, string value, bool invariant)
        {
            // Only the Int, Double and DateTime cases use this culture. For example, "1,5" parses
            // as the double 1.5 under a decimal-comma current culture, but as 15 under the
            // invariant one, where the comma is a group separator.
            CultureInfo culture = invariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
            switch (type)
            {
                // bool.Parse ignores culture and case, accepting "True" or "false", and throws
                // FormatException on any other text, such as "Y" or "1".
                case FIXType.Bool: return new FIXBoolField(tag, bool.Parse(value));
                case FIXType.Int: return new FIXIntField(tag, int.Parse(value, culture));
                // Only the first character is kept, so "AB" gives 'A', and empty text throws
                // IndexOutOfRangeException.
                case FIXType.Char: return new FIXCharField(tag, value[0]);
                case FIXType.Double: return new FIXDoubleField(tag, double.Parse(value, culture));
                case FIXType.DateTime: return new FIXDateTimeField(tag, DateTime.Parse(value, culture));
                // FIXType.String, and any number that is not a named member, keeps the text
                // unchanged, null included.
                default: return new FIXStringField(tag, value);
            }
        }
    }

    [Serializable]
    public class FIXStringField : FIXField
    {
        public FIXStringField(int tag, string value) : base(tag)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override FIXType FIXType { get { return FIXType.String; } }

        public override object GetValue() { return Value; }
    }

    [Serializable]
    public class FIXCharField : FIXField
    {
        public FIXCharField(int tag, char value) : base(tag)
        {
            Value = value;
        }

        public char Value { get; set; }

        public override FIXType FIXType { get { return FIXType.Char; } }

        public override object GetValue() { return Value; }
    }

    [Serializable]
    public class FIXIntField : FIXField
    {
        public FIXIntField(int tag, int value) : base(tag)
        {
            Value = value;
        }

        public int Value { get; set; }

        public override FIXType FIXType { get { return FIXType.Int; } }

        public override object GetValue() { return Value; }
    }

    [Serializable]
    public class FIXDoubleField : FIXField
    {
        public FIXDoubleField(int tag, double value) : base(tag)
        {
            Value = value;
        }

        public double Value { get; set; }

        public override FIXType FIXType { get { return FIXType.Double; } }

        public override object GetValue() { return Value; }
    }

    [Serializable]
    public class FIXDateTimeField : FIXField
    {
        public FIXDateTimeField(int tag, DateTime value) : base(tag)
        {
            Value = value;
        }

        public DateTime Value { get; set; }

        public override FIXType FIXType { get { return FIXType.DateTime; } }

        public override object GetValue() { return Value; }
    }

    [Serializable]
    public class FIXBoolField : FIXField
    {
        public FIXBoolField(int tag, bool value) : base(tag)
        {
            Value = value;
        }

        public bool Value { get; set; }

        public override FIXType FIXType { get { return FIXType.Bool; } }

        public override object GetValue() { return Value; }
    }
}
