/*
 * Wraps an XML element holding parameter entries. Enumeration wraps every child as a ParameterItem
 * over a snapshot list. AddParameter builds a new child element, sets its name, type and value,
 * and only then appends it.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml;

namespace ParameterXml
{
	internal class GroupElement : IEnumerable
	{
		private XmlNode node;

		private GroupElement(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(GroupElement group)
		{
			return group.node;
		}

		public static explicit operator GroupElement(XmlNode node)
		{
			return new GroupElement(node);
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList arrayList = new ArrayList();
			foreach (XmlNode child in (XmlNode)this.node)
			{
				arrayList.Add((ParameterItemXml.ParameterItem)child);
			}
			return arrayList.GetEnumerator();
		}

		internal void AddParameter(string name, Type type, string value)
		{
			XmlNode xmlNode = this.node.OwnerDocument.CreateElement(StringTables.ResourceLookup.GetString(1952));
			ParameterItemXml.ParameterItem parameter = (ParameterItemXml.ParameterItem)xmlNode;
			parameter.Name = name;
			parameter.Type = type;
			parameter.Value = value;
			// Because the append comes last, an exception while setting a property, such as a null
			// type, leaves the tree unchanged.
			this.node.AppendChild(xmlNode);
		}
	}
}
