using System;

using DrameTix.Xml;

namespace DatabaseManager.Backup.Xml
{
    /// <summary>
    /// Represents "file" Xml element node.
    /// </summary>
    internal class FileXmlNode : XmlNodeBase
    {
        /// <summary>
        /// Returns "file" string.
        /// </summary>
        public override string NodeName
        {
            // This element name must match the "file" tag in backup XML for reading and writing.
            get { return "file"; }
        }

        /// <summary>
        /// Gets string node object which points to the name of the backup file.
        /// </summary>
        public StringValueXmlNode Name
        {
            // The value is read from the child element "name"; the size is read the same way from
            // "size".
            get { return this.GetStringValueNode("name"); }
        }

        /// <summary>
        /// Gets Int64 node object which represents the file size.
        /// </summary>
        public Int64ValueXmlNode Size
        {
            get { return this.GetInt64ValueNode("size"); }
        }
    }
}
