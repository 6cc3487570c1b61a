/*
 * Wraps a csv element and converts its separator, header and cultureInfo attributes to and from a
 * CSVOptions object.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class CSVXmlNode : CommonXmlNode {

		public const string NAME = "csv";

		private CSVXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator CSVXmlNode(XmlNode xmlNode) {
			return new CSVXmlNode(xmlNode);
		}

		public CSVOptions Options {
			get {
                return new CSVOptions() { 
                    Separator = Separator.Parse(ReadAttribute("separator")), 
                    HeaderLineCount = int.Parse(ReadAttribute("header")), 
                    CultureInfo = CultureInfo.CreateSpecificCulture(ReadAttribute("cultureInfo")) 
                };
			}
			set {
				AppendAttribute("separator", value.Separator.ToString());
				AppendAttribute("header", value.HeaderLineCount.ToString());
				// The culture is stored by name, for example en-US, and CreateSpecificCulture
				// turns it back into the same culture on read.
				AppendAttribute("cultureInfo", value.CultureInfo.Name);
			}
		}
	}
}
