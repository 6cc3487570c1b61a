/*
 * Holds one portfolio's name, exchange, status and money figures, and owns a position list and an
 * order list. The constructor creates both lists, and their private setters mean callers change
 * the lists' contents rather than replace them.
 */
using StClientLib;

namespace DrameTix.TorroDor
{
    internal class Portfolio : SmartCOMMessage
    {
        public string Name { get; set; }
        public string Exch { get; set; }
        public StPortfolioStatus Status { get; set; }
        public double Cash { get; set; }
        public double Leverage { get; set; }
        public double Commission { get; set; }
        public double Saldo { get; set; }
        public PositionList Positions { get; private set; }
        public OrderList Orders { get; private set; }

        public Portfolio()
        {
            Positions = new PositionList();
            Orders = new OrderList();
        }
    }
}
