/*
 * Builds an XML document from a template in the string table, then adds a declaration and a
 * leading comment. Callers can add child elements under the root and list them, each seen through
 * an XmlElementWrapper.
 */
#pragma warning disable 1591

using System.Collections;

using System.Xml;
using DrameTix.Providers;

namespace ConfigXml
{
	internal class ConfigDocument : XmlDocument
	{
		internal ConfigDocument()
		{
			this.LoadXml(StringTables.ResourceLookup.GetString(1984));
			XmlDeclaration newChild = this.CreateXmlDeclaration(StringTables.ResourceLookup.GetString(2034), System.Text.Encoding.Unicode.HeaderName, null);
			// The declaration is inserted before the comment, so the later insert before the root
			// puts the comment after the declaration, which must stay first in the document.
			this.InsertBefore(newChild, this.DocumentElement);
			XmlComment newChild2 = this.CreateComment(StringTables.ResourceLookup.GetString(2044));
			this.InsertBefore(newChild2, this.DocumentElement);
		}

		internal XmlNodeWrappers.XmlElementWrapper AddElement()
		{
			XmlNodeWrappers.XmlElementWrapper element = (XmlNodeWrappers.XmlElementWrapper)this.CreateElement(StringTables.ResourceLookup.GetString(2102));
			this.DocumentElement.AppendChild(element);
			return element;
		}

		internal XmlNodeWrappers.XmlElementWrapper[] GetElements()
		{
			ArrayList arrayList = new ArrayList();
			foreach (XmlNode node in (XmlNode)this.DocumentElement)
			{
				arrayList.Add((XmlNodeWrappers.XmlElementWrapper)node);
			}
			return arrayList.ToArray(typeof(XmlNodeWrappers.XmlElementWrapper)) as XmlNodeWrappers.XmlElementWrapper[];
		}
	}
}
