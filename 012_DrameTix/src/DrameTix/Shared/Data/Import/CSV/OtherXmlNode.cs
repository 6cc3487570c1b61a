/*
 * Converts an other element's createI, clear and secType attributes to and from an OtherOptions.
 * The two flags are stored as True or False.
 */
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class OtherXmlNode : CommonXmlNode {

		public const string NAME = "other";

		private OtherXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator OtherXmlNode(XmlNode xmlNode) {
			return new OtherXmlNode(xmlNode);
		}

		public OtherOptions Options {
			get {
                OtherOptions option = new OtherOptions() ;
                // bool.Parse accepts either case but throws when the attribute is absent.
                option.CreateInstrument = bool.Parse(ReadAttribute("createI"));
                option.ClearSeries = bool.Parse(ReadAttribute("clear"));
                string value = ReadAttribute("secType"); 
                // secType is optional. When it is absent, SecurityType keeps whatever value
                // OtherOptions gives it on construction.
                if (value != null )
                    option.SecurityType = value;
				return option;
			}
			set {
				AppendAttribute("createI", value.CreateInstrument.ToString());
				AppendAttribute("clear", value.ClearSeries.ToString());
				AppendAttribute("secType", value.SecurityType.ToString());
			}
		}
	}
}
