/*
 * A design-time dropdown editor listing the account names of the XTAPI object being edited,
 * sorted, with its current Customer preselected.
 */
namespace TtObjectSelectors;

using DrameTix.TT;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class CustomerSelectorEditor : ObjectSelectorEditor
{
    protected override void FillTreeWithData(ObjectSelectorEditor.Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
    {
        if ((context != null) && (context.Instance != null))
        {
            XTAPI ixtapi = (XTAPI) context.Instance;
            selector.Clear();
            foreach (string str in ixtapi.GetAccounts())
            {
                selector.AddNode(str, str, null);
            }
            // Sorting happens before the search. The first node whose value equals Customer is
            // selected, and none is selected if no account matches.
            selector.Sort();
            foreach (ObjectSelectorEditor.SelectorNode node in selector.Nodes)
            {
                if (node.value.Equals(ixtapi.Customer))
                {
                    selector.SelectedNode = node;
                    break;
                }
            }
        }
        else
        {
            // With no context instance there are no accounts to read, so the base editor fills the
            // tree.
            base.FillTreeWithData(selector, context, provider);
        }
    }
}
