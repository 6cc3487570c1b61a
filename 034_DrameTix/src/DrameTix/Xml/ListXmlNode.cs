using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace DrameTix.Xml
{
    /// <summary>
    /// An element whose children are nodes of one kind; enumerating it gives each child named
    /// after T, in document order.
    /// </summary>
    public abstract class ListXmlNode<T> : XmlNodeBase, IEnumerable<T> where T : XmlNodeBase, new()
    {
        public IEnumerator<T> GetEnumerator()
        {
            string name = new T().NodeName;
            foreach (XmlNode child in Element.ChildNodes)
            {
                if (child is XmlElement && child.Name == name)
                {
                    T node = new T();
                    node.Element = (XmlElement)child;
                    yield return node;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected T AppendChildNode()
        {
            return AppendChildNode<T>();
        }
    }
}
