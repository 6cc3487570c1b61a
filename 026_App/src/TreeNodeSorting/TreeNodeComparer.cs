/*
 * Orders tree nodes so that contract group nodes come before exchange nodes, and nodes of the same
 * kind sort by their text.
 */
namespace TreeNodeSorting
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using ContractGroupNodes;
	using App.Contracts.Tree;
	using HiddenStrings;

	internal class TreeNodeComparer : IComparer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Compare(object x, object y)
		{
			TreeNode node1 = (TreeNode)x;
			TreeNode node2 = (TreeNode)y;
			if (node1 is ExchangeNode && node2 is ExchangeNode)
			{
				// string.Compare here uses the current culture's ordering.
				return string.Compare(node1.Text, node2.Text);
			}
			if (node1 is ContractGroupNode && node2 is ContractGroupNode)
			{
				return string.Compare(node1.Text, node2.Text);
			}
			if (node1 is ExchangeNode && node2 is ContractGroupNode)
			{
				return 1;
			}
			if (node1 is ContractGroupNode && node2 is ExchangeNode)
			{
				return -1;
			}
			// Any other pairing of node types throws, such as a data source node or a plain
			// TreeNode.
			throw new Exception(ResourceStrings.GetString(564));
		}
	}
}
