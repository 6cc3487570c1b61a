/*
 * Reads and writes the element's text as a double in XmlConvert's culture-independent form, as the
 * other value nodes do.
 */
using System.Xml;

namespace DrameTix.Xml
{
    public class DoubleValueXmlNode : ValueXmlNode
    {
        internal DoubleValueXmlNode(string name)
            : base(name)
        {
        }

        public double Value
        {
            get { return XmlConvert.ToDouble(Text); }
            set { Text = XmlConvert.ToString(value); }
        }
    }
}
