/*
 * Reads and writes one bar factory entry as three attributes on an XML element: the bar type, the
 * bar size and an enabled flag. Each setter creates a fresh attribute and appends it. Appending an
 * attribute whose name is already present replaces the old one, so repeated sets leave a single
 * value.
 */
#pragma warning disable 1591

using System;
using DrameTix.Data;

using System.Xml;

namespace BarItemXml
{
	internal class BarFactoryItemNode
	{
		private XmlNode node;

		private BarFactoryItemNode(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(BarFactoryItemNode item)
		{
			return item.node;
		}

		public static explicit operator BarFactoryItemNode(XmlNode node)
		{
			return new BarFactoryItemNode(node);
		}

		internal BarType BarType
		{
			get
			{
				XmlAttribute xmlAttribute = this.node.Attributes[StringTables.ResourceLookup.GetString(1850)];
				if (xmlAttribute != null)
				{
					// Enum.Parse throws on a name that matches no BarType member, while a missing
					// attribute falls back to Time.
					return (BarType)Enum.Parse(typeof(BarType), xmlAttribute.Value);
				}
				return BarType.Time;
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1850));
				this.node.Attributes.Append(xmlAttribute);
				xmlAttribute.Value = value.ToString();
			}
		}

		internal long BarSize
		{
			get
			{
				// Unlike BarType there is no default here: a missing attribute throws when Value
				// is read on null.
				return long.Parse(this.node.Attributes[StringTables.ResourceLookup.GetString(1862)].Value);
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1862));
				xmlAttribute.Value = value.ToString();
				this.node.Attributes.Append(xmlAttribute);
			}
		}

		internal bool Enabled
		{
			get
			{
				return bool.Parse(this.node.Attributes[StringTables.ResourceLookup.GetString(1874)].Value);
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1874));
				xmlAttribute.Value = value.ToString();
				this.node.Attributes.Append(xmlAttribute);
			}
		}
	}
}
