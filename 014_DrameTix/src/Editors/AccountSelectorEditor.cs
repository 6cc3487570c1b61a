/*
 * Drop-down editor listing sub-account codes for an AlfaDirect instance. Filling clears old nodes,
 * and only when connected adds each code from a store snapshot, sorts them and preselects the node
 * equal to DefaultAccount.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DrameTix.AD;
using System.ComponentModel.Design;
using DrameTix.AD.API;

namespace Editors
{
	internal class AccountSelectorEditor : ObjectSelectorEditor
	{
		protected override void FillTreeWithData(ObjectSelectorEditor.Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance != null)
			{
				// The cast throws if the edited instance is not an AlfaDirect.
				AlfaDirect alfaDirect = (AlfaDirect)context.Instance;
				selector.Clear();
				if (alfaDirect.IsConnected)
				{
					foreach (SubAccount subAccount in alfaDirect.GetStore().Snapshot().SubAccounts)
					{
						selector.AddNode(subAccount.acc_code, subAccount.acc_code, null);
					}
					selector.Sort();
					foreach (ObjectSelectorEditor.SelectorNode selectorNode in selector.Nodes)
					{
						if (selectorNode.value.Equals(alfaDirect.DefaultAccount))
						{
							selector.SelectedNode = selectorNode;
							break;
						}
					}
				}
			}
		}

		public override bool IsDropDownResizable
		{
			get
			{
				return true;
			}
		}
	}
}
