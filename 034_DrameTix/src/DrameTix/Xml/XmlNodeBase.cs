using System;
using System.Globalization;
using System.Xml;

namespace DrameTix.Xml
{
    /// <summary>
    /// A typed view over one XML element. A subclass names its element through NodeName and reads
    /// its children and attributes through the helpers below; a child that is asked for and not
    /// there yet is created, so the same calls build a new document and read a loaded one.
    /// </summary>
    public abstract class XmlNodeBase
    {
        private XmlElement element;

        public abstract string NodeName { get; }

        internal XmlElement Element
        {
            get { return element; }
            set { element = value; }
        }

        protected T GetChildNode<T>() where T : XmlNodeBase, new()
        {
            return Attach(element, new T());
        }

        protected T AppendChildNode<T>() where T : XmlNodeBase, new()
        {
            T node = new T();
            node.element = element.OwnerDocument.CreateElement(node.NodeName);
            element.AppendChild(node.element);
            return node;
        }

        protected StringValueXmlNode GetStringValueNode(string name)
        {
            return Attach(element, new StringValueXmlNode(name));
        }

        protected Int32ValueXmlNode GetInt32ValueNode(string name)
        {
            return Attach(element, new Int32ValueXmlNode(name));
        }

        protected Int64ValueXmlNode GetInt64ValueNode(string name)
        {
            return Attach(element, new Int64ValueXmlNode(name));
        }

        protected DateTimeValueXmlNode GetDateTimeValueNode(string name)
        {
            return Attach(element, new DateTimeValueXmlNode(name));
        }

        protected object GetEnumAttribute(string name, Type enumType)
        {
            return Enum.Parse(enumType, element.GetAttribute(name));
        }

        protected void SetAttribute(string name, object value)
        {
            element.SetAttribute(name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Points the node at the first child of parent named after it, appending one if none is
        /// there.
        /// </summary>
        internal static T Attach<T>(XmlElement parent, T node) where T : XmlNodeBase
        {
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child is XmlElement && child.Name == node.NodeName)
                {
                    node.element = (XmlElement)child;
                    return node;
                }
            }
            node.element = parent.OwnerDocument.CreateElement(node.NodeName);
            parent.AppendChild(node.element);
            return node;
        }

        protected DoubleValueXmlNode GetDoubleValueNode(string name)
        {
            return Attach(element, new DoubleValueXmlNode(name));
        }
    }
}
