/*
 * Tree node labelled with a name that also carries a separate key, taken from a p_code value. Key
 * returns the key and GetName the name as built. TreeNodeComparer orders these nodes by name, not
 * key.
 */
using System.Windows.Forms;

namespace NamedNodes
{
	internal class KeyedTreeNode : TreeNode
	{
        string key;
        string name;
		public KeyedTreeNode(string p_code, string p_name) : base(p_name)
		{
            this.SetKey(p_code);
            this.SetName(p_name);
		}
        public string Key()
        {
            return this.key;
        }
        void SetKey(string key)
        {
            this.key = key;
        }
        public string GetName()
        {
            return this.name;
        }
        void SetName(string name)
        {
            this.name = name;
        }
	}
}
