/*
 * Wraps one XML node to read or write a single named attribute and to find child elements by name.
 * A missing group child is created and appended, while a missing item child yields null and
 * AddItem appends a new one.
 */
using System.Runtime.CompilerServices;
using System.Xml;
using DrameTix;

namespace XmlNodeWrappers
{
	internal class XmlElementWrapper
	{
		private XmlNode node;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XmlElementWrapper(XmlNode e)
		{
			this.node = e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator XmlNode(XmlElementWrapper e)
		{
			return e.node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static explicit operator XmlElementWrapper(XmlNode e)
		{
			return new XmlElementWrapper(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal string GetAttributeValue()
		{
			// If the node lacks this attribute, the indexer returns null and reading Value throws.
			return this.node.Attributes[StringTables.ResourceLookup.GetString(1972)].Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal void SetAttributeValue(string e)
		{
			// Append replaces any existing attribute with the same name, so repeated calls leave
			// one attribute holding the latest value.
			this.node.Attributes.Append(this.node.OwnerDocument.CreateAttribute(StringTables.ResourceLookup.GetString(1972))).Value = e;
		}

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal ParameterXml.GroupElement GetOrCreateGroup()
		{
			// Only direct children are scanned, and the first match wins, so later duplicates are
			// ignored.
			foreach (XmlNode e in this.node)
			{
				if (e.Name == StringTables.ResourceLookup.GetString(1928))
				{
					return (ParameterXml.GroupElement)e;
				}
			}
			// The element is created through the node's owner document because AppendChild rejects
			// nodes from another document.
			ParameterXml.GroupElement group = (ParameterXml.GroupElement)(XmlNode)this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(1928));
			this.node.AppendChild(group);
			return group;
		}

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal ProviderXml.ItemElement FindItem()
		{
			foreach (XmlNode e in this.node)
			{
				if (e.Name == StringTables.ResourceLookup.GetString(2122))
				{
					return (ProviderXml.ItemElement)e;
				}
			}
			// Callers must handle null here, and AddItem always appends rather than reusing an
			// existing item.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProviderXml.ItemElement AddItem()
		{
			ProviderXml.ItemElement item = (ProviderXml.ItemElement)(XmlNode)this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(2122));
			this.node.AppendChild(item);
			return item;
		}
	}
}
