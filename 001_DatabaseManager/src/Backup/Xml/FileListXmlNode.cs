/*
 * XML list nodes that describe what a backup holds. The entries list gets one node per database
 * entry, and each of those carries its group type and a files list with one name-and-size node per
 * file.
 */
using System.Xml;

using DrameTix.Xml;

namespace DatabaseManager.Backup.Xml
{
    class FileListXmlNode : ListXmlNode<FileXmlNode>
    {
        public override string NodeName
        {
            get { return "files"; }
        }

        public void Add(DatabaseFileInfo file)
        {
            FileXmlNode fileNode = AppendChildNode<FileXmlNode>();
            fileNode.Name.Value = file.Name;
            fileNode.Size.Value = file.Length;
        }
    }

    class DatabaseEntryListXmlNode : ListXmlNode<DatabaseEntryXmlNode>
    {
        public override string NodeName
        {
            get { return "entries"; }
        }

        public void Add(DatabaseEntry entry)
        {
            DatabaseEntryXmlNode entryNode = AppendChildNode<DatabaseEntryXmlNode>();
            entryNode.GroupType = entry.GroupType;
            // Files are appended in the order that entry.Files yields them.
            foreach (DatabaseFileInfo fileInfo in entry.Files)
                entryNode.Files.Add(fileInfo);
        }
    }
}
