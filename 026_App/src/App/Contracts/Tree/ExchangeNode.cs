/*
 * Builds an exchange node that sorts added contracts into one child node per contract group, keyed
 * by group ID, creating a child for the first contract of each group.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using OEC.API;
using ContractTreeNodes;
using ContractGroupNodes;

namespace App.Contracts.Tree
{
	internal class ExchangeNode : ContractTreeNode
	{
		private Dictionary<int,ContractGroupNode> cgs;

		public ExchangeNode(Exchange ex)
		{
			cgs = new Dictionary<int,ContractGroupNode>();
			this.Text = ex.Name;
			this.SelectedImageIndex = ImageIndex = 0;
		}

		public override void AddContract(Contract c)
		{
			int id = c.ContractGroup.ID;
			// Contracts with equal group IDs share one child node, even if their group objects
			// differ.
			if( !cgs.ContainsKey(id))
			{
				ContractGroupNode cgtv = new ContractGroupNode(c.ContractGroup);
				cgs.Add(id, cgtv);
				Nodes.Add(cgtv);
			}
			cgs[id].AddContract(c);

			base.AddContract(c);
		}
	}
}
