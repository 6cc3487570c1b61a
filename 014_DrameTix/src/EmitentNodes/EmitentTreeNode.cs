/*
 * Tree node showing an Emitent's short name and holding the Emitent for GetEmitent;
 * TreeNodeComparer orders these nodes by em_code.
 */
using System.Windows.Forms;
using DrameTix.AD.API;

namespace EmitentNodes
{
	internal class EmitentTreeNode : TreeNode
	{
        public EmitentTreeNode(Emitent emitent) : base(emitent.short_name)
        {
            SetEmitent(emitent);
        }
        Emitent emitent;
        public Emitent GetEmitent()
        {
            return this.emitent;
        }
        void SetEmitent(Emitent emitent)
        {
            this.emitent = emitent;
        }
	}
}
