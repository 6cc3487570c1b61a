/*
 * Tree node for one contract group. Its text is the group name, it keeps the group for later
 * lookup, and it inherits the contract collection of ContractTreeNode.
 */
namespace ContractGroupNodes
{
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using ContractTreeNodes;
	using global::OEC.API;

	internal class ContractGroupNode : ContractTreeNode
	{
		private ContractGroup contractGroup;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContractGroupNode(ContractGroup contractGroup)
		{
			this.SetContractGroup(contractGroup);
			this.Text = contractGroup.Name;
			// Normal and selected states use the same index, so the icon does not change on
			// selection.
			this.ImageIndex = (this.SelectedImageIndex = 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContractGroup GetContractGroup()
		{
			return this.contractGroup;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetContractGroup(ContractGroup contractGroup)
		{
			this.contractGroup = contractGroup;
		}
	}
}
