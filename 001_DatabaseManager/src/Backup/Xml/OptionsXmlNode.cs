/*
 * The options node of the backup XML. It holds the backup time, description and compression value,
 * each read as a typed child named datetime, description or compression.
 */
using System;
using System.Xml;

using DrameTix.Xml;

namespace DatabaseManager.Backup.Xml
{
    class OptionsXmlNode : XmlNodeBase
    {
        public override string NodeName
        {
            get { return "options"; }
        }

        public DateTimeValueXmlNode DateTime
        {
            get { return GetDateTimeValueNode("datetime"); }
        }

        public StringValueXmlNode Description
        {
            get { return GetStringValueNode("description"); }
        }

        public Int32ValueXmlNode Compression
        {
            get { return GetInt32ValueNode("compression"); }
        }
    }
}
