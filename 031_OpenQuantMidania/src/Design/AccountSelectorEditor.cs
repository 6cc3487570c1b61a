/*
 * Feeds a property-grid drop-down with trading accounts. The static accounts dictionary, filled
 * elsewhere, is shared by every editor instance, and the tree is cleared and rebuilt from the
 * dictionary values each time it is filled.
 */
namespace OpenQuant.Midania.Design
{
	using OpenQuant.Midania;
	using OpenQuant.Midania.Messages;
	using System.Collections.Generic;
	using System.Windows.Forms.Design;
	using System.ComponentModel.Design;
	using System.ComponentModel;
	using System;

	public class AccountSelectorEditor : ObjectSelectorEditor
	{
		/// <summary>
		/// Keyed by int; only the values are read here, and each one's Account is used as both the
		/// node text and the node value.
		/// </summary>
		public static Dictionary<int, AccountListMessageAccountDetails> accounts = new Dictionary<int,AccountListMessageAccountDetails>();

		public override bool IsDropDownResizable
		{
			get { return true; }
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance != null)
			{
				selector.Clear();
				if (accounts.Count > 0)
				{
					foreach (var account in accounts.Values)
					{
						selector.AddNode(account.Account.ToString(), account.Account, null);
					}
					selector.Sort();
				}
			}
		}
	}
}
