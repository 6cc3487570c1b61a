using BoardModel;
using SecurityTree;

namespace BoardNodes
{
    /// <summary>
    /// Tree node of one board under its market, holding the board's securities.
    /// </summary>
    class BoardNode : SecurityNode
    {
        public BoardNode(BoardRecord record)
            : base(record, record.BOARDNAME, 1)
        {
        }
    }
}
