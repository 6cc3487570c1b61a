/*
 * Builds an in-memory settings XML document whose root comes from string-table text, with a UTF-16
 * declaration and a comment placed before that root. Two properties each return a named child of
 * the root and append a new one when none is found, so reading them can change the document.
 */
using System.Text;
using System.Xml;

namespace SettingsXml
{
    internal class SettingsDocument : XmlDocument
    {
    #region Private fields

        const string rootName = "settings";

    #endregion

    #region Constructors

        internal SettingsDocument() : base()
        {
            // The root element has to exist first, because the declaration and comment below are
            // inserted before DocumentElement.
            LoadXml(string.Format(StringTable.StringTable.GetString(2562), StringTable.StringTable.GetString(2588)));

            XmlDeclaration xmldecl = CreateXmlDeclaration(StringTable.StringTable.GetString(2608), Encoding.Unicode.HeaderName, null);
            InsertBefore(xmldecl, DocumentElement);
            XmlComment comment = CreateComment(StringTable.StringTable.GetString(2618));
            InsertBefore(comment, DocumentElement);
        }

    #endregion

    #region Internal Properties

        internal BarXmlSerialization.BarNode Pages
        {
            get
            {
                // Only direct children of the root are searched, and the first name match is
                // returned.
                foreach (XmlNode node in this.DocumentElement)
                {
                    if( node.Name ==  StringTable.StringTable.GetString(2692) )
                        return (BarXmlSerialization.BarNode) node;
                }
                // With no match, a new element is created, appended to the root and returned; the
                // cast throws InvalidCastException unless CreateElement yields a BarNode.
                BarXmlSerialization.BarNode g = (BarXmlSerialization.BarNode) (XmlNode) this.CreateElement(StringTable.StringTable.GetString(2716));
                this.DocumentElement.AppendChild(g);
                return g;
            }
        }

        internal DataArraysXml.DataArraysNode Options
        {
            get
            {
                foreach (XmlNode node in this.DocumentElement)
                {
                    if( node.Name ==  StringTable.StringTable.GetString(2740) )
                        return (DataArraysXml.DataArraysNode) node;
                }
                // Same lookup-or-append steps as Pages, here yielding a DataArraysNode.
                DataArraysXml.DataArraysNode g = (DataArraysXml.DataArraysNode) (XmlNode) this.CreateElement(StringTable.StringTable.GetString(2764));
                this.DocumentElement.AppendChild(g);
                return g;
            }
        }
    #endregion
    }
}
