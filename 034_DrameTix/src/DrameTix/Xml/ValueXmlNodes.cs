/*
 * Typed value nodes. ValueXmlNode gives each subclass an element name chosen at construction and
 * access to that element's text. Each subclass converts the text with XmlConvert, so values read
 * and write the same way under any culture. The constructors are internal, and XmlNodeBase's
 * Get…ValueNode helpers create the nodes and attach each one to a child element.
 */
using System;
using System.Xml;

namespace DrameTix.Xml
{
    /// <summary>
    /// A child element that holds one value as its text, under the name it is given.
    /// </summary>
    public abstract class ValueXmlNode : XmlNodeBase
    {
        private string name;

        internal ValueXmlNode(string name)
        {
            this.name = name;
        }

        public override string NodeName
        {
            get { return name; }
        }

        protected string Text
        {
            // An empty element reads as an empty string, and the Int32, Int64 and DateTime getters
            // then throw FormatException from XmlConvert.
            get { return Element.InnerText; }
            set { Element.InnerText = value; }
        }
    }

    public class StringValueXmlNode : ValueXmlNode
    {
        internal StringValueXmlNode(string name)
            : base(name)
        {
        }

        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class Int32ValueXmlNode : ValueXmlNode
    {
        internal Int32ValueXmlNode(string name)
            : base(name)
        {
        }

        public int Value
        {
            get { return XmlConvert.ToInt32(Text); }
            set { Text = XmlConvert.ToString(value); }
        }
    }

    public class Int64ValueXmlNode : ValueXmlNode
    {
        internal Int64ValueXmlNode(string name)
            : base(name)
        {
        }

        public long Value
        {
            get { return XmlConvert.ToInt64(Text); }
            set { Text = XmlConvert.ToString(value); }
        }
    }

    public class DateTimeValueXmlNode : ValueXmlNode
    {
        internal DateTimeValueXmlNode(string name)
            : base(name)
        {
        }

        public DateTime Value
        {
            // RoundtripKind keeps the DateTimeKind: a UTC value is written with a trailing Z and
            // read back as UTC, and a local value is written with its offset.
            get { return XmlConvert.ToDateTime(Text, XmlDateTimeSerializationMode.RoundtripKind); }
            set { Text = XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind); }
        }
    }
}
