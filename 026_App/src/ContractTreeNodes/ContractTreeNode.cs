/*
 * Base tree node that collects contracts keyed by their contract key, held in the key's sort
 * order.
 */
namespace ContractTreeNodes
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using global::OEC.API;

	internal class ContractTreeNode : TreeNode
	{
		private SortedList<ContractSortKey, Contract> contracts;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ContractTreeNode()
		{
			this.contracts = new SortedList<ContractSortKey, Contract>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddContract(Contract contract)
		{
			// A contract whose key is already present is dropped silently, because SortedList.Add
			// would throw on a duplicate key.
			if (!this.contracts.ContainsKey(contract.Key))
			{
				this.contracts.Add(contract.Key, contract);
			}
		}

		public List<Contract> Contracts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Each call returns a new list, so callers can change it without touching the
				// node's own collection.
				return new List<Contract>(this.contracts.Values);
			}
		}
	}
}
