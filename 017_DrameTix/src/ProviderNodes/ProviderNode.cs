/*
 * A tree node for one MarketRecord, labelled with its MARKETNAME, that owns BoardNode children and
 * indexes them by BOARDID.
 */
using System;
using System.Collections.Generic;
using SecurityTree;
using BoardModel;
using BoardNodes;

namespace ProviderNodes
{
    partial class ProviderNode : SecurityNode
    {
        private Dictionary<String, BoardNode> boards;

        public ProviderNode(MarketModel.MarketRecord record)
            : base(record, record.MARKETNAME, 0)
        {
            this.boards = new Dictionary<String, BoardNode>();
        }

        public void AddBoard(BoardRecord record)
        {
            BoardNode node = new BoardNode(record);
            // A repeated BOARDID throws here, before the node is added to the tree, which keeps
            // the index and the children consistent.
            this.boards.Add(record.BOARDID, node);
            base.Nodes.Add(node);
        }

        public bool TryGetBoard(String boardId, out BoardNode node)
        {
            return this.boards.TryGetValue(boardId, out node);
        }
    }
}
