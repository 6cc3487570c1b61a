/*
 * Converts a series element's option and suffix attributes to and from a SeriesOptions, storing
 * the SeriesNameOption as its enum name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class SeriesXmlNode : CommonXmlNode {

		public const string NAME = "series";

		private SeriesXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator SeriesXmlNode(XmlNode xmlNode) {
			return new SeriesXmlNode(xmlNode);
		}

		public SeriesOptions Options {
			get {
				// An absent or unknown option makes Enum.Parse throw, while an absent suffix reads
				// as null.
				return new SeriesOptions() { 
                    Option = (SeriesNameOption) Enum.Parse(typeof(SeriesNameOption), ReadAttribute("option")), 
                    SeriesSuffix = ReadAttribute("suffix") 
                };
			}
			set {
				AppendAttribute("option", value.Option.ToString());
				AppendAttribute("suffix", value.SeriesSuffix);
			}
		}
	}
}
