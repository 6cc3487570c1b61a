/*
 * Root node that files each added contract under two kinds of direct child: one node per exchange
 * and one per contract group. Each child is created the first time its ID appears. Every contract
 * then sits in three collections: its exchange node, its group node and this root.
 */
namespace DataSourceNodes
{
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ContractTreeNodes;
	using App.Contracts.Tree;
	using ContractGroupNodes;
	using System.Runtime.CompilerServices;
	using HiddenStrings;
	using global::OEC.API;

	internal class DataSourceNode : ContractTreeNode
	{
		private Dictionary<int, ExchangeNode> exchangeNodes;

		private Dictionary<int, ContractGroupNode> contractGroupNodes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSourceNode()
		{
			this.exchangeNodes = new Dictionary<int, ExchangeNode>();
			this.contractGroupNodes = new Dictionary<int, ContractGroupNode>();
			this.Text = ResourceStrings.GetString(444);
			this.ImageIndex = (this.SelectedImageIndex = 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AddContract(Contract contract)
		{
			// Nodes are keyed by exchange ID, not by name, so two exchanges with the same name
			// still get separate nodes.
			int id = contract.Exchange.ID;
			if (!this.exchangeNodes.ContainsKey(id))
			{
				ExchangeNode exchangeNode = new ExchangeNode(contract.Exchange);
				this.exchangeNodes.Add(id, exchangeNode);
				this.Nodes.Add(exchangeNode);
			}
			this.exchangeNodes[id].AddContract(contract);
			int id2 = contract.ContractGroup.ID;
			if (!this.contractGroupNodes.ContainsKey(id2))
			{
				ContractGroupNode contractGroupNode = new ContractGroupNode(contract.ContractGroup);
				this.contractGroupNodes.Add(id2, contractGroupNode);
				this.Nodes.Add(contractGroupNode);
			}
			this.contractGroupNodes[id2].AddContract(contract);
			// Recording the contract on the root as well lets Contracts here return every distinct
			// contract added.
			base.AddContract(contract);
		}
	}
}
