/*
 * Orders tree nodes for sorting by comparing one string from each node, chosen by node type: the
 * name for NameTreeNode and KeyedTreeNode, the code for emitents, actives, exchanges and trade
 * places.
 */
using System.Collections;
using EmitentNodes;
using ExchangeNodes;
using NameNodes;
using NamedNodes;
using TreeViews;
using Ui.TradePlaces;

namespace Sorting
{
	internal class TreeNodeComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			int result;
			if (x is NameTreeNode && y is NameTreeNode)
			{
				result = string.Compare(((NameTreeNode)x).GetName(), ((NameTreeNode)y).GetName());
			}
			else if (x is EmitentTreeNode && y is EmitentTreeNode)
			{
				result = string.Compare(((EmitentTreeNode)x).GetEmitent().em_code, ((EmitentTreeNode)y).GetEmitent().em_code);
			}
			else if (x is ActiveTreeNode && y is ActiveTreeNode)
			{
				result = string.Compare(((ActiveTreeNode)x).GetActive().p_code, ((ActiveTreeNode)y).GetActive().p_code);
			}
			else if (x is KeyedTreeNode && y is KeyedTreeNode)
			{
				result = string.Compare(((KeyedTreeNode)x).GetName(), ((KeyedTreeNode)y).GetName());
			}
			else if (x is ExchangeTreeNode && y is ExchangeTreeNode)
			{
				result = string.Compare(((ExchangeTreeNode)x).GetExchange().ex_code, ((ExchangeTreeNode)y).GetExchange().ex_code);
			}
			else if (x is TradePlaceTreeNode && y is TradePlaceTreeNode)
			{
				result = string.Compare(((TradePlaceTreeNode)x).GetTradePlace().place_code, ((TradePlaceTreeNode)y).GetTradePlace().place_code);
			}
			else
			{
				// Nodes of different types, or of types not listed, compare as equal.
				// string.Compare is culture-sensitive, so the ordering of letter case follows the
				// current culture.
				result = 0;
			}
			return result;
		}
	}
}
