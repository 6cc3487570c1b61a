/*
 * Views an XmlNode as a container of data-array children, each tagged with a Type, and returns the
 * child for a requested Type, adding one if none exists.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable 169

namespace DataArraysXml
{
	[DefaultMember("Item")]
	internal class DataArraysNode
    {
		internal const string DataArraysElementName = "dataArrays";

		private XmlNode node;

        [MethodImpl (MethodImplOptions.NoInlining)]
		private DataArraysNode(XmlNode node)
		{
			this.node = node;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		public static implicit operator XmlNode(DataArraysNode dataArraysNode)
		{
			return dataArraysNode.node;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		public static explicit operator DataArraysNode(XmlNode node)
		{
			return new DataArraysNode (node);
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		internal DataArray GetOrCreateDataArray(Type type)
		{
            // The first child whose recorded type equals the requested one is returned.
            foreach (XmlNode child in node) {
				DataArray dataArray = (DataArray)child;
				if (dataArray.GetDataType () == type) {
					return dataArray;
				}
			}
			// With no match, a new element is created, attached and tagged, so the next call for
			// this Type finds it.
			DataArray created = (DataArray)(XmlNode)node.OwnerDocument.CreateElement (StringTable.StringTable.GetString (5310));
			node.AppendChild (created);
			created.SetDataType (type);
			return created;
		}
	}
}
