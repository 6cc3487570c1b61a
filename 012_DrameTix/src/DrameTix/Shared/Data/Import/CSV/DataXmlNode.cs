/*
 * Converts a data element's type and barSize attributes to and from a DataOptions, writing
 * DataType as its enum name and BarSize as a number.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class DataXmlNode : CommonXmlNode {

		public const string NAME = "data";

		private DataXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator DataXmlNode(XmlNode xmlNode) {
			return new DataXmlNode(xmlNode);
		}

		public DataOptions Options {
			get {
				// Both attributes are required. A missing one reaches Enum.Parse or int.Parse as
				// null and throws.
				return new DataOptions()
				{
				    DataType = (DataType) Enum.Parse(typeof(DataType), ReadAttribute("type")), 
                    BarSize = int.Parse(ReadAttribute("barSize"))
				};
			}
			set {
				AppendAttribute("type", value.DataType.ToString());
				AppendAttribute("barSize", value.BarSize.ToString());
			}
		}
	}
}
