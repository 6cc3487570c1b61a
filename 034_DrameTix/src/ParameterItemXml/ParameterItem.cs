/*
 * Exposes one parameter element, with its name and type stored as attributes and its value as the
 * element's text.
 */
#pragma warning disable 1591

using System;

using System.Xml;

namespace ParameterItemXml
{
	internal class ParameterItem
	{
		private XmlNode node;

		private ParameterItem(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(ParameterItem item)
		{
			return item.node;
		}

		public static explicit operator ParameterItem(XmlNode node)
		{
			return new ParameterItem(node);
		}

		internal string Name
		{
			get
			{
				return this.node.Attributes[StringTables.ResourceLookup.GetString(1972)].Value;
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1972));
				this.node.Attributes.Append(xmlAttribute).Value = value;
			}
		}

		internal Type Type
		{
			get
			{
				return Type.GetType(this.node.Attributes[StringTables.ResourceLookup.GetString(1850)].Value);
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.Attributes.Append(this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1850)));
				// Stores the full type name, a separator from the string table and the assembly's
				// simple name. The getter hands this string to Type.GetType, which returns null if
				// the type cannot be resolved.
				xmlAttribute.Value = value.FullName + StringTables.ResourceLookup.GetString(1892) + value.Assembly.GetName().Name;
			}
		}

		internal string Value
		{
			get
			{
				return this.node.InnerText;
			}
			set
			{
				// Setting InnerText replaces any child nodes with a single text node.
				this.node.InnerText = value;
			}
		}
	}
}
