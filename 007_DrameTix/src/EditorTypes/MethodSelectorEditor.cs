/*
 * Shows a resizable drop-down tree for choosing a method code in a property grid. It lists every
 * code-name pair from MMID.BuildCodeNameMap and preselects the entry that matches the edited
 * Genesis object's Method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Instruments;
using DrameTix.GS;

namespace EditorTypes
{
    internal class MethodSelectorEditor : ObjectSelectorEditor
    {
        public override bool IsDropDownResizable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void FillTreeWithData(Selector o, ITypeDescriptorContext s, IServiceProvider t)
        {
            // Without a context or an instance there is no current Method to match, so the base
            // editor fills the tree instead.
            if (s != null && s.Instance != null)
            {
                Genesis instance = (Genesis)s.Instance;
                o.Clear();
                // Each entry's value becomes the visible node text, while its key is stored as the
                // node's value.
                foreach (KeyValuePair<string, string> keyValuePair in MMID.BuildCodeNameMap())
                    o.AddNode(keyValuePair.Value, (object)keyValuePair.Key, (ObjectSelectorEditor.SelectorNode)null);
                o.Sort();
                // Only the first node whose stored key equals Method is selected; if no key
                // matches, nothing is highlighted.
                foreach (ObjectSelectorEditor.SelectorNode selectorNode in o.Nodes)
                {
                    if (selectorNode.value.Equals((object)instance.Method))
                    {
                        o.SelectedNode = (TreeNode)selectorNode;
                        break;
                    }
                }
            }
            else
                base.FillTreeWithData(o, s, t);
        }
    }
}
