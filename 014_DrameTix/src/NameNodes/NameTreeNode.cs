/*
 * Tree node for a plain string. The name becomes the label and is also kept separately, so GetName
 * stays unchanged if Text is edited.
 */
using System.Windows.Forms;

namespace NameNodes
{
	internal class NameTreeNode : TreeNode
	{
        string name;
		public NameTreeNode(string name) : base(name)
		{
            this.SetName(name);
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
