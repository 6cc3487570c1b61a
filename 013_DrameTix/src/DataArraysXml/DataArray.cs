using System;
using System.Xml;

namespace DataArraysXml
{
	/// <summary>
	/// A data-array element of the settings, holding the data type it is for in an attribute.
	/// </summary>
	internal class DataArray
	{
		private const string TypeAttributeName = "type";

		private XmlNode node;

		private DataArray(XmlNode node)
		{
			this.node = node;
		}

		public static implicit operator XmlNode(DataArray dataArray)
		{
			return dataArray.node;
		}

		public static explicit operator DataArray(XmlNode node)
		{
			return new DataArray(node);
		}

		/// <summary>
		/// Null when the attribute is missing or names no loadable type.
		/// </summary>
		internal Type GetDataType()
		{
			XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[TypeAttributeName];
			return attribute == null ? null : Type.GetType(attribute.Value);
		}

		internal void SetDataType(Type type)
		{
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute(TypeAttributeName);
			attribute.Value = type.FullName + ", " + type.Assembly.GetName().Name;
			node.Attributes.Append(attribute);
		}
	}
}
