/*
 * Gives an XmlNode a typed view of a bar's type and size, which are stored as attributes. Explicit
 * casts wrap a node and implicit casts return it, so callers can switch between raw XML and this
 * view. Getters parse the attribute text, and setters create an attribute through the owner
 * document, append it, then assign the value.
 */
using System;
using System.Xml;
using DrameTix.Data;
using System.Runtime.CompilerServices;
#pragma warning disable 414

namespace BarXmlSerialization
{
	internal class BarNode
	{
		internal const string DefaultBarAttributeName = "defaultBar";

		private const string TypeAttributeName = "type";

		private const string SizeAttributeName = "size";

		private XmlNode node;

        [MethodImpl (MethodImplOptions.NoInlining)]
		private BarNode(XmlNode node)
		{
			this.node = node;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		public static implicit operator XmlNode(BarNode barNode)
		{
			return barNode.node;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		public static explicit operator BarNode(XmlNode node)
		{
			return new BarNode (node);
		}

		internal BarType BarType
		{
			[MethodImpl (MethodImplOptions.NoInlining)]
			get
			{
				XmlAttribute attribute = node.Attributes[StringTable.StringTable.GetString (5262)];
				// Parses the member name that the setter writes with ToString; if the attribute is
				// missing, attribute is null and reading Value throws.
				return (BarType)Enum.Parse (typeof(BarType), attribute.Value);
			}
			[MethodImpl (MethodImplOptions.NoInlining)]
			set
			{
				XmlAttribute attribute = node.OwnerDocument.CreateAttribute (StringTable.StringTable.GetString (5274));
				node.Attributes.Append (attribute);
				attribute.Value = value.ToString ();
			}
		}

		internal long Size
		{
			[MethodImpl (MethodImplOptions.NoInlining)]
			get
			{
				XmlAttribute attribute = node.Attributes[StringTable.StringTable.GetString (5286)];
				// Parses the decimal text the setter writes; for example, a size of 3600 is stored
				// as "3600".
				return long.Parse (attribute.Value);
			}
			[MethodImpl (MethodImplOptions.NoInlining)]
			set
			{
				XmlAttribute attribute = node.OwnerDocument.CreateAttribute (StringTable.StringTable.GetString (5298));
				node.Attributes.Append (attribute);
				attribute.Value = value.ToString ();
			}
		}
	}
}
