/*
 * Offers a resizable drop-down for picking an account on the MBTrading instance being edited. It
 * lists each account's SemiDelimited string and preselects the one equal to DefaultAccount.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace MbtAccountEditors
{
	internal class AccountSelectorEditor : ObjectSelectorEditor
	{
		public override bool IsDropDownResizable
		{
			get
			{
				return true;
			}
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider service)
		{
			if (context != null && context.Instance != null)
			{
				DrameTix.MBT.MBTrading mbtrading = (DrameTix.MBT.MBTrading)context.Instance;
				// Clearing runs before the connection check, so a disconnected instance shows an
				// empty list rather than leftover nodes.
				selector.Clear();
				if (mbtrading.IsConnected)
				{
					foreach (MBTORDERSLib.MbtAccount mbtAccount in mbtrading.GetOrderClient().Accounts)
					{
						selector.AddNode(mbtAccount.SemiDelimited, mbtAccount.SemiDelimited, null);
					}
					selector.Sort();
					foreach (ObjectSelectorEditor.SelectorNode selectorNode in selector.Nodes)
					{
						// The break keeps the first sorted match if two accounts share a string.
						if (selectorNode.value != null && selectorNode.value.Equals(mbtrading.DefaultAccount))
						{
							selector.SelectedNode = selectorNode;
							break;
						}
					}
					selector.Width = 200;
				}
			}
		}
	}
}
