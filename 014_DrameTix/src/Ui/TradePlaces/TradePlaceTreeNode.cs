/*
 * Puts a TradePlace into a tree view under its place name and keeps the object so handlers can get
 * it back from the node.
 */
namespace Ui.TradePlaces
{
    using DrameTix.AD.API;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class TradePlaceTreeNode : TreeNode
    {
        /// <summary>
        /// place_name becomes the node text once, at construction; later changes to the place do
        /// not update the label.
        /// </summary>
        public TradePlaceTreeNode(TradePlace tradePlace) : base(tradePlace.place_name)
        {
            this.SetTradePlace(tradePlace);
        }
        private TradePlace tradePlace;

        [CompilerGenerated, MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTradePlace(TradePlace value)
        {
            this.tradePlace = value;
        }

        [CompilerGenerated, MethodImpl(MethodImplOptions.NoInlining)]
        public TradePlace GetTradePlace()
        {
            return this.tradePlace;
        }
    }
}
