/*
 * Fills a drop-down selector with the registered execution providers while a QuantRouter is being
 * edited, then preselects the node whose value equals the router's DefaultRoute; in any other
 * context it defers to the base editor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using DrameTix.Providers;
using DrameTix.QR;

namespace App.Editors
{
	internal class RouteSelectorEditor : ObjectSelectorEditor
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
		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance != null)
			{
				QuantRouter quantRouter = (QuantRouter)context.Instance;
				selector.Clear();
				foreach (IProvider item in (ProviderList)ProviderManager.ExecutionProviders)
				{
					selector.AddNode(item.Name, item.Id, null);
				}
				// Sorting comes before the selection pass, so the loop walks sorted nodes and
				// stops at the first match; if no id equals DefaultRoute, this code selects
				// nothing.
				selector.Sort();
				foreach (SelectorNode selectorNode in selector.Nodes)
				{
					if (selectorNode.value.Equals(quantRouter.DefaultRoute))
					{
						selector.SelectedNode = selectorNode;
						break;
					}
				}
				selector.Width = 144;
			}
			else
			{
				base.FillTreeWithData(selector, context, provider);
			}
		}
	}
}
