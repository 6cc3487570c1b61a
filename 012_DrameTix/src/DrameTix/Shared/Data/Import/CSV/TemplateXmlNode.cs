/*
 * Wraps one template element. Its name is an attribute, and each option group lives in its own
 * child element (csv, data, date, symbol, series, other and columns), each handled by the matching
 * wrapper class. Writing appends the children in that fixed order, while reading looks each one up
 * by name, so their order in the file does not matter.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Import.CSV {
	public class TemplateXmlNode : CommonXmlNode {

		public const string NAME = "template";

		private TemplateXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator TemplateXmlNode(XmlNode xmlNode) {
			return new TemplateXmlNode(xmlNode);
		}

		public Template Template {
			get {
                // Each section is found with FindNode and then wrapped. If a section is missing,
                // the wrapper holds null and reading its Options throws a NullReferenceException.
                Template template = new Template();
                template.Name = ReadAttribute("name");
                CSVXmlNode cSVNode = (CSVXmlNode) FindNode(CSVXmlNode.NAME);
                template.CSVOptions = cSVNode.Options;
                DataXmlNode dataNode = (DataXmlNode) FindNode(DataXmlNode.NAME);
                template.DataOptions = dataNode.Options;
                DateXmlNode dateNode = (DateXmlNode) FindNode(DateXmlNode.NAME);
                template.DateOptions = dateNode.Options;
                SymbolXmlNode symbolNode = (SymbolXmlNode) FindNode(SymbolXmlNode.NAME);
                template.SymbolOptions = symbolNode.Options;
                SeriesXmlNode seriesNode = (SeriesXmlNode) FindNode(SeriesXmlNode.NAME);
                template.SeriesOptions = seriesNode.Options;
                OtherXmlNode otherNode = (OtherXmlNode) FindNode(OtherXmlNode.NAME);
                template.OtherOptions = otherNode.Options;
                ColumnCollectionXmlNode columnsNode = (ColumnCollectionXmlNode) FindNode(ColumnCollectionXmlNode.NAME);
                template.Columns = columnsNode.Columns;
				return template;
			}
			set {
				// Each child is attached to this element before its wrapper writes attributes into
				// it. The setter only appends children, so a second assignment would add duplicate
				// sections, and reading would use the first of each.
				AppendAttribute("name", value.Name);
				CSVXmlNode cSVNode = (CSVXmlNode) AddNode(CSVXmlNode.NAME);
				cSVNode.Options = value.CSVOptions;
				DataXmlNode dataNode = (DataXmlNode) AddNode(DataXmlNode.NAME);
				dataNode.Options = value.DataOptions;
				DateXmlNode dateNode = (DateXmlNode) AddNode(DateXmlNode.NAME);
				dateNode.Options = value.DateOptions;
				SymbolXmlNode symbolNode = (SymbolXmlNode) AddNode(SymbolXmlNode.NAME);
				symbolNode.Options = value.SymbolOptions;
				SeriesXmlNode seriesNode = (SeriesXmlNode) AddNode(SeriesXmlNode.NAME);
				seriesNode.Options = value.SeriesOptions;
				OtherXmlNode otherNode = (OtherXmlNode) AddNode(OtherXmlNode.NAME);
				otherNode.Options = value.OtherOptions;
				ColumnCollectionXmlNode columnsNode = (ColumnCollectionXmlNode) AddNode(ColumnCollectionXmlNode.NAME);
				columnsNode.Columns = value.Columns;
			}
		}
	}
}
