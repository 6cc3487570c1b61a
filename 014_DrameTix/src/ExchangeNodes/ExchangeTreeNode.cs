/*
 * Tree node labelled with an Exchange's ex_name and holding the Exchange for GetExchange; sorting
 * uses ex_code, so sibling order may differ from the labels.
 */
using System.Windows.Forms;
using DrameTix.AD.API;

namespace ExchangeNodes
{
	internal class ExchangeTreeNode : TreeNode
	{
        public ExchangeTreeNode(Exchange exchange) : base(exchange.ex_name)
        {
            SetExchange(exchange);
        }
        Exchange exchange;
        public Exchange GetExchange()
        {
            return this.exchange;
        }
        void SetExchange(Exchange exchange)
        {
            this.exchange = exchange;
        }
	}
}
