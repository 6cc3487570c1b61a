/*
 * Wraps a columns element whose children are column elements. Reading turns them into a
 * ColumnCollection in document order, and writing stores a collection as one child per column.
 */
using System.Xml;
using System.Xml.Serialization;

namespace DrameTix.Shared.Data.Import.CSV {
	public class ColumnCollectionXmlNode : CommonXmlNode {

		public const string NAME = "columns";

		private ColumnCollectionXmlNode(XmlNode xmlNode) : base(xmlNode) {
		}

		public static explicit operator ColumnCollectionXmlNode(XmlNode xmlNode) {
			return new ColumnCollectionXmlNode(xmlNode);
		}

		public ColumnCollection Columns {
			get {
                ColumnCollection columnCollection = new ColumnCollection();
				// Every child is cast to ColumnXmlNode, so any child element is read as a column.
				foreach (XmlNode node in xmlNode) {
					columnCollection.Add(((ColumnXmlNode) node).Column);
				}
				return columnCollection;
			}
			set {
				// New column elements are appended after any children already present.
				foreach (Column column in value) {
					ColumnXmlNode columnNode = (ColumnXmlNode) AddNode(ColumnXmlNode.NAME);
					columnNode.Column = column;
				}
			}
		}
    }
}
