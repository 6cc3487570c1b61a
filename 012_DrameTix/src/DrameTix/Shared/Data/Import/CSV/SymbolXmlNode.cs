/*
 * Converts a symbol element's option, cutExt and name attributes to and from a SymbolOptions, with
 * the option as its enum name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class SymbolXmlNode : CommonXmlNode {

		public const string NAME = "symbol";

		private SymbolXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator SymbolXmlNode(XmlNode xmlNode) {
			return new SymbolXmlNode(xmlNode);
		}

		public SymbolOptions Options {
			get {
				// option and cutExt must be present and valid, or the parse calls throw. name may
				// be absent and then reads as null.
				return new SymbolOptions()
				{
				    Option = (SymbolOption)Enum.Parse(typeof(SymbolOption), ReadAttribute("option")), 
                    CutFileExt = bool.Parse(ReadAttribute("cutExt")), 
                    Name = ReadAttribute("name")
				};
			}
			set {
				AppendAttribute("option", value.Option.ToString());
				AppendAttribute("cutExt", value.CutFileExt.ToString());
				AppendAttribute("name", value.Name);
			}
		}
	}
}
