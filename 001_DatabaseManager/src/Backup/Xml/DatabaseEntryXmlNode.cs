/*
 * Maps an XML element named "entry" to one database group in a backup. The group type is stored in
 * the groupType attribute, and the list of files is read from the child file-list node.
 */
using DrameTix.Xml;

using System.Xml;

namespace DatabaseManager.Backup.Xml
{
    class DatabaseEntryXmlNode : XmlNodeBase
    {
        #region constants

        private const string ATTR_GROUP_TYPE = "groupType";

        #endregion

        public override string NodeName
        {
            get { return "entry"; }
        }

        public DatabaseGroupType GroupType
        {
            // The groupType attribute is read back as a DatabaseGroupType enum value.
            get { return (DatabaseGroupType)
                GetEnumAttribute(ATTR_GROUP_TYPE, typeof(DatabaseGroupType)); }

            set { SetAttribute(ATTR_GROUP_TYPE, value); }
        }

        public FileListXmlNode Files
        {
            get { return GetChildNode<FileListXmlNode>(); }
        }
    }
}
