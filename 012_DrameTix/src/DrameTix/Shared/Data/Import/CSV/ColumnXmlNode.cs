/*
 * Converts one column element's type and format attributes to and from a Column, storing the
 * ColumnType as its enum name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class ColumnXmlNode : CommonXmlNode {

		public const string NAME = "column";

		private ColumnXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator ColumnXmlNode(XmlNode xmlNode) {
			return new ColumnXmlNode(xmlNode);
		}

		public Column Column {
			get {
                // Enum.Parse is case-sensitive here and throws when type is missing or unknown. A
                // missing format just gives null.
                return new Column() { 
                    ColumnType = (ColumnType) Enum.Parse(typeof(ColumnType), ReadAttribute("type")),
                    ColumnFormat = ReadAttribute("format") 
                };
			}
			set {
				AppendAttribute("type", value.ColumnType.ToString());
				AppendAttribute("format", value.ColumnFormat);
			}
		}
	}
}
