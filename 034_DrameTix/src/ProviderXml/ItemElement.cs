/*
 * Wraps one provider entry in the configuration XML. Three attributes carry the provider type, an
 * enabled flag and the bar factory input. Two child elements, one for bar factories and one for
 * parameters, are found or created on demand and returned as BarFactoryList and GroupElement
 * wrappers. Every read and write goes straight to the wrapped node, so separate wrappers over the
 * same node see the same data.
 */
#pragma warning disable 1591

using System;

using System.Xml;
using DrameTix.Providers;

namespace ProviderXml
{
	internal class ItemElement
	{
		private XmlNode node;

		private ItemElement(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(ItemElement element)
		{
			return element.node;
		}

		public static explicit operator ItemElement(XmlNode node)
		{
			return new ItemElement(node);
		}

		internal Type ProviderType
		{
			get
			{
				// Uses the same attribute key and type-name format as ParameterItem.Type, so an
				// unresolvable name yields null rather than an exception.
				return Type.GetType(this.node.Attributes[StringTables.ResourceLookup.GetString(1850)].Value);
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1850));
				xmlAttribute.Value = value.FullName + StringTables.ResourceLookup.GetString(1892) + value.Assembly.GetName().Name;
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

		internal BarFactoryInput Input
		{
			get
			{
				XmlAttribute xmlAttribute = this.node.Attributes[StringTables.ResourceLookup.GetString(1900)];
				if (xmlAttribute == null)
				{
					// A missing attribute means Trade, while a name that is no BarFactoryInput
					// member makes Enum.Parse throw.
					return BarFactoryInput.Trade;
				}
				return (BarFactoryInput)Enum.Parse(typeof(BarFactoryInput), xmlAttribute.Value);
			}
			set
			{
				XmlAttribute xmlAttribute = this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1900));
				xmlAttribute.Value = value.ToString();
				this.node.Attributes.Append(xmlAttribute);
			}
		}

		internal BarFactoryXml.BarFactoryList GetOrAddBarFactories()
		{
			// Scans only the direct children and returns the first match, so repeated calls reuse
			// one element instead of adding duplicates. Each call still returns a new wrapper over
			// that node.
			foreach (XmlNode xmlNode in this.node)
			{
				if (xmlNode.Name == StringTables.ResourceLookup.GetString(1914))
				{
					return (BarFactoryXml.BarFactoryList)xmlNode;
				}
			}
			BarFactoryXml.BarFactoryList list = (BarFactoryXml.BarFactoryList)this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(1914));
			this.node.AppendChild(list);
			return list;
		}

		internal ParameterXml.GroupElement GetOrAddParameters()
		{
			foreach (XmlNode xmlNode in this.node)
			{
				if (xmlNode.Name == StringTables.ResourceLookup.GetString(1928))
				{
					return (ParameterXml.GroupElement)xmlNode;
				}
			}
			ParameterXml.GroupElement group = (ParameterXml.GroupElement)this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(1928));
			this.node.AppendChild(group);
			return group;
		}
	}
}
