/*
 * Tree node labelled with an Active's p_name that keeps the Active for GetActive; TreeNodeComparer
 * orders these nodes by p_code, not by the label.
 */
using System.Windows.Forms;
using DrameTix.AD.API;

namespace TreeViews
{
    internal class ActiveTreeNode : TreeNode
    {
        public ActiveTreeNode(Active active) : base(active.p_name)
        {
            SetActive(active);
        }
        Active active;
        public Active GetActive()
        {
            return this.active;
        }
        void SetActive(Active active)
        {
            this.active = active;
        }
    }
}
