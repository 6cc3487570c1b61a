/*
 * Wraps an XML element whose children each describe one bar factory. Callers can enumerate those
 * children as BarFactoryItemNode wrappers, or append a new one built from a BarFactoryItem. The
 * list keeps no state of its own: every read and write goes straight to the wrapped node and its
 * owner document.
 */
#pragma warning disable 1591

using System.Collections;
using System.Collections.Generic;

using System.Xml;
using DrameTix.Providers;

namespace BarFactoryXml
{
	internal class BarFactoryList : IEnumerable
	{
		private XmlNode node;

		private BarFactoryList(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(BarFactoryList list)
		{
			return list.node;
		}

		public static explicit operator BarFactoryList(XmlNode node)
		{
			return new BarFactoryList(node);
		}

		/// <summary>
		/// Child wrappers are gathered into a list first, so children appended during iteration do
		/// not disturb the enumeration.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			ArrayList arrayList = new ArrayList();
			foreach (XmlNode child in (XmlNode)this.node)
			{
				arrayList.Add((BarItemXml.BarFactoryItemNode)child);
			}
			return arrayList.GetEnumerator();
		}

		internal void AddItem(BarFactoryItem factoryItem)
		{
			XmlNode xmlNode = this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(1838));
			BarItemXml.BarFactoryItemNode item = (BarItemXml.BarFactoryItemNode)xmlNode;
			item.Enabled = factoryItem.Enabled;
			item.BarType = factoryItem.BarType;
			item.BarSize = factoryItem.BarSize;
			this.node.AppendChild(xmlNode);
		}
	}
}
