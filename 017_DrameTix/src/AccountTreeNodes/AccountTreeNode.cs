/*
 * A tree node drawn with image index 2, both normal and selected, that carries a map from string
 * keys to instrument tree nodes. The map starts empty and is handed out by reference, so callers
 * fill it in place.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AccountTreeNodes
{
	internal class AccountTreeNode : TreeNode
	{
		private Dictionary<string, InstrumentTreeNodes.InstrumentTreeNode> accounts;

		public AccountTreeNode(string text)
			: base(text, 2, 2)
		{
			SetAccounts(new Dictionary<string, InstrumentTreeNodes.InstrumentTreeNode>());
		}

		private void SetAccounts(Dictionary<string, InstrumentTreeNodes.InstrumentTreeNode> value)
		{
			accounts = value;
		}

		public Dictionary<string, InstrumentTreeNodes.InstrumentTreeNode> GetAccounts()
		{
			return accounts;
		}
	}
}
