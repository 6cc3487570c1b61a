/*
 * Design-time drop-down editor that lists the account names of the OpenECry instance being edited.
 * The drop-down can be resized.
 */
namespace SelectorEditors
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Runtime.CompilerServices;
	using DrameTix.OEC;
	using global::OEC.API;

	internal class AccountSelectorEditor : ObjectSelectorEditor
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
		protected override void FillTreeWithData(ObjectSelectorEditor.Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance != null)
			{
				// The cast requires the edited instance to be an OpenECry; any other type throws
				// InvalidCastException.
				OpenECry openECry = (OpenECry)context.Instance;
				// The list is cleared before the connection check, so it stays empty when the
				// instance is disconnected.
				selector.Clear();
				if (openECry.IsConnected)
				{
					foreach (Account account in openECry.GetOecClient().Accounts.Values)
					{
						// The account name serves as both the label and the chosen value, and a
						// null parent makes each entry top-level.
						selector.AddNode(account.Name, account.Name, null);
					}
					selector.Sort();
				}
			}
		}
	}
}
