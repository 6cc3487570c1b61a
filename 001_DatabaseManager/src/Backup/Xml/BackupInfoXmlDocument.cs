/*
 * The root XML document for backup metadata, built with tag backup. Its options node and its list
 * of database entries are each fetched from the children by type through GetChildNode.
 */
using System.Xml;

using DrameTix.Xml;

namespace DatabaseManager.Backup.Xml
{
    class BackupInfoXmlDocument : XmlDocumentBase
    {
        const string TAG_DOCUMENT = "backup";

        const string NAME_DATETIME = "datetime";
        const string NAME_DESCRIPTION = "description";
        const string NAME_COMPRESSION = "compression";

        public BackupInfoXmlDocument()
            : base(TAG_DOCUMENT, 1)
        {
        }

        public OptionsXmlNode Options
        {
            get { return GetChildNode<OptionsXmlNode>(); }
        }

        public DatabaseEntryListXmlNode Entries
        {
            get { return GetChildNode<DatabaseEntryListXmlNode>(); }
        }
    }
}
