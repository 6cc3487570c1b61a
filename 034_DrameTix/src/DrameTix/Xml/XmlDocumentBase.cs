using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DrameTix.Xml
{
    /// <summary>
    /// A document with a named root that carries the format's version; its parts are read
    /// through GetChildNode like those of an XmlNodeBase.
    /// </summary>
    public abstract class XmlDocumentBase
    {
        private const string ATTR_VERSION = "version";

        private string rootName;
        private XmlDocument document;

        protected XmlDocumentBase(string rootName, int version)
        {
            this.rootName = rootName;
            document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = document.CreateElement(rootName);
            root.SetAttribute(ATTR_VERSION, version.ToString(CultureInfo.InvariantCulture));
            document.AppendChild(root);
        }

        protected T GetChildNode<T>() where T : XmlNodeBase, new()
        {
            return XmlNodeBase.Attach(document.DocumentElement, new T());
        }

        public void Save(Stream stream)
        {
            document.Save(stream);
        }

        /// <summary>
        /// Replaces the document with the one read; a document with another root is refused.
        /// </summary>
        public void Load(Stream stream)
        {
            XmlDocument loaded = new XmlDocument();
            loaded.Load(stream);
            if (loaded.DocumentElement.Name != rootName)
                throw new XmlException(String.Format("The document's root is '{0}', not '{1}'.", loaded.DocumentElement.Name, rootName));
            document = loaded;
        }

        /// <summary>
        /// A document whose root carries no version.
        /// </summary>
        protected XmlDocumentBase(string rootName)
            : this(rootName, 0)
        {
            document.DocumentElement.RemoveAttribute(ATTR_VERSION);
        }
    }
}
