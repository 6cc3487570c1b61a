/*
 * Fills the designer's object selector with one node per account record in a fresh snapshot of the
 * Plaza2 connector's cache, preselecting the node whose client code matches DefaultAccount. Any
 * other instance gets the base selector's behaviour.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AccountSelectorEditors
{
	internal class AccountSelectorEditor : ObjectSelectorEditor
	{
		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance is DrameTix.RTS.Plaza2)
			{
				DrameTix.RTS.Plaza2 plaza = (DrameTix.RTS.Plaza2)context.Instance;
				AccountModel.AccountData content = plaza.SnapshotCacheData();
				// Cleared first so reopening the dropdown does not stack a second copy of every
				// node.
				selector.Clear();
				SelectorNode selectorNode;
				foreach (MoneyModel.MoneyRecord account in content.accounts)
				{
					// Label and value are both the client code, so choosing a node yields that
					// string.
					selectorNode = selector.AddNode(account.client_code, account.client_code, null);
					// With repeated client codes each gets its own node, and the last match ends
					// up selected.
					if (account.client_code == plaza.DefaultAccount)
					{
						selector.SelectedNode = selectorNode;
					}
				}
			}
			else
			{
				base.FillTreeWithData(selector, context, provider);
			}
		}
	}
}
