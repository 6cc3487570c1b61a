/*
 * Serves as the base for the template XML wrappers. It holds the wrapped XmlNode and gives
 * subclasses helpers to read and write attributes and to find or add child elements in the same
 * document. The implicit conversion lets any wrapper be passed where an XmlNode is expected.
 */
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class CommonXmlNode {

		protected XmlNode xmlNode;

		protected CommonXmlNode(XmlNode xmlNode) {
			this.xmlNode = xmlNode;
		}

		public static implicit operator XmlNode(CommonXmlNode commonXmlNode) {
			return commonXmlNode.xmlNode;
		}

		protected void AppendAttribute(string name, string value) {
			XmlAttribute attribute = xmlNode.OwnerDocument.CreateAttribute(name);
			// XmlAttributeCollection.Append replaces an attribute of the same name, so writing a
			// value twice keeps only the last one.
			xmlNode.Attributes.Append(attribute);
			attribute.Value = value;
		}

		protected string ReadAttribute(string name) {
			XmlAttribute attribute = xmlNode.Attributes[name];
			// Returns null for an absent attribute, and each caller decides whether that is
			// allowed.
			if (attribute != null)
				return attribute.Value;
			return null;
		}

		protected XmlNode FindNode(string name) {
			// Only direct children are searched, and the first exact, case-sensitive name match
			// wins.
			foreach (XmlNode node in xmlNode) {
				if (node.Name == name)
					return node;
			}
			return null;
		}

		protected XmlNode AddNode(string name) {
			// The owning document creates the element, which is then appended as the last child.
			XmlNode node = xmlNode.OwnerDocument.CreateElement(name);
			xmlNode.AppendChild(node);
			return node;
		}
	}
}
