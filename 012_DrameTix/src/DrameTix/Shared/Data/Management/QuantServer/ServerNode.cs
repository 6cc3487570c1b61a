/*
 * Tree node that shows one of two image indices, for the collapsed or expanded state, and uses the
 * same index when selected. UpdateIcon picks the index from IsExpanded, so it must be called again
 * after expanding or collapsing.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
    public class ServerNode : TreeNode
    {
        private int collapsedIconIndex;
        private int expandedIconIndex;

        public ServerNode(string text, int collapsedIconIndex, int expandedIconIndex) : base(text)
        {
            this.collapsedIconIndex = collapsedIconIndex;
            this.expandedIconIndex = expandedIconIndex;
            UpdateIcon();
        }

        public void UpdateIcon()
        {
            int index = IsExpanded ? expandedIconIndex : collapsedIconIndex;
            ImageIndex = SelectedImageIndex = index;
        }
    }
}
