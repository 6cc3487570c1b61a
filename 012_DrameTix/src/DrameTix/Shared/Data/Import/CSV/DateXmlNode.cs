/*
 * Converts a date element's type and date attributes to and from a DateOptions, storing DateType
 * as its enum name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class DateXmlNode : CommonXmlNode {

		public const string NAME = "date";

		private DateXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator DateXmlNode(XmlNode xmlNode) {
			return new DateXmlNode(xmlNode);
		}

		public DateOptions Options {
			get {
                // The date is formatted and parsed with the invariant culture on both sides, so a
                // template saved on one machine reads back the same on a machine with another
                // culture.
                return new DateOptions() { 
                    DateType = (DateType) Enum.Parse(typeof(DateType), ReadAttribute("type")), 
                    Date = DateTime.Parse(ReadAttribute("date"), CultureInfo.InvariantCulture) 
                };
			}
			set {
				AppendAttribute("type", value.DateType.ToString());
				AppendAttribute("date", value.Date.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
