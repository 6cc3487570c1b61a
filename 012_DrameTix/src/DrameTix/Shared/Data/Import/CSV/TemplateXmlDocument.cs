/*
 * Provides an XML document whose root is a templates element holding one template child per
 * Template. It writes a TemplateCollection into that root and reads one back.
 */
using System.Xml;
using System.Text;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class TemplateXmlDocument : XmlDocument
	{
		public TemplateXmlDocument() {
			// A null resolver stops the document from fetching external resources such as DTDs.
			XmlResolver = null;
			LoadXml("<templates></templates>");
			// Declares UTF-16 encoding and places the declaration ahead of the root element.
			XmlDeclaration declaration = CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
			InsertBefore(declaration, DocumentElement);
		}

		public void WriteTemplates(TemplateCollection templates) {
			foreach (Template template in templates) {
				TemplateXmlNode templateNode = (TemplateXmlNode) CreateElement(TemplateXmlNode.NAME);
				DocumentElement.AppendChild(templateNode);
				templateNode.Template = template;
			}
		}

		public TemplateCollection ReadTemplates() {
			TemplateCollection templates = new TemplateCollection();
			// Every child of the root is treated as a template, in document order.
			foreach (XmlNode node in DocumentElement) {
				TemplateXmlNode templateNode = (TemplateXmlNode) node;
				templates.Add(templateNode.Template);
			}
			return templates;
		}
	}
}
