/*
 * Root of the security tree: it holds no record, and it indexes its child ProviderNode entries by
 * market ID for lookup through TryGetMarket.
 */
using System;
using System.Collections.Generic;
using SecurityTree;
using MarketModel;
using ProviderNodes;

namespace MarketNodes
{
    partial class MarketNode : SecurityNode
    {
        private Dictionary<String, ProviderNode> markets;

        /// <summary>
        /// The root: it has no record, and lists every security.
        /// </summary>
        public MarketNode()
            : base(null, string.Empty, 0)
        {
            this.markets = new Dictionary<String, ProviderNode>();
        }

        public void AddMarket(MarketRecord record)
        {
            ProviderNode node = new ProviderNode(record);
            // Dictionary.Add throws on a repeated MARKETID before the node reaches the tree, so
            // the index and the child nodes stay in step.
            this.markets.Add(record.MARKETID, node);
            base.Nodes.Add(node);
        }

        public bool TryGetMarket(String marketId, out ProviderNode node)
        {
            return this.markets.TryGetValue(marketId, out node);
        }
    }
}
