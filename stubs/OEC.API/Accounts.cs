// Stands in for the accounts of OEC's managed API (OEC.API): an account with its balance and its
// positions, kept from the fills of its orders and valued at the market's last trades.
using System;
using OEC.API.Bases;

namespace OEC.API
{
    /// <summary>
    /// A simulated account of the logged-in user, opened with 100,000 US dollars.
    /// </summary>
    public class Account
    {
        internal const double OpeningCash = 100000;

        internal Account(int id, string name)
        {
            ID = id;
            Name = name;
            Trader = new Trader(name);
            AvgPositions = new IDKeyList<int, string, Position>();
            TotalBalance = new Balance(this);
            Balances = new IDKeyList<int, string, Balance>();
            Balances.Add(Market.Dollar.ID, Market.Dollar.Name, TotalBalance);
        }

        public int ID { get; private set; }

        public string Name { get; private set; }

        public string Spec { get { return "Simulated"; } }

        public string Type { get { return "Customer"; } }

        public Trader Trader { get; private set; }

        /// <summary>
        /// Every contract trades in US dollars, so the account's one balance is its total.
        /// </summary>
        public Balance TotalBalance { get; private set; }

        public IDKeyList<int, string, Balance> Balances { get; private set; }

        /// <summary>
        /// The net position of each contract traded, at its average price.
        /// </summary>
        public IDKeyList<int, string, Position> AvgPositions { get; private set; }

        internal void AddFill(Contract contract, int quantity, double price)
        {
            Position position = AvgPositions[contract.Symbol];
            if (position == null)
            {
                position = new Position(contract);
                AvgPositions.Add(contract.ID, contract.Symbol, position);
            }
            position.Add(quantity, price);
        }
    }

    public class Trader
    {
        internal Trader(string name)
        {
            Name = name;
            Category = new TraderCategory();
        }

        public string Name { get; private set; }

        public TraderCategory Category { get; private set; }
    }

    public class TraderCategory
    {
        public string Name { get { return "Individual"; } }
    }

    /// <summary>
    /// The account's money: the opening cash with the realized and open profit of its positions,
    /// and the margin they take.
    /// </summary>
    public class Balance
    {
        private readonly Account account;

        internal Balance(Account account)
        {
            this.account = account;
        }

        public Currency Currency { get { return Market.Dollar; } }

        public double RealizedPnL { get { return Sum(delegate (Position p) { return p.RealizedPnL; }); } }

        public double OpenPnL { get { return Sum(delegate (Position p) { return p.OTE; }); } }

        public double SettlePnL { get { return Sum(delegate (Position p) { return p.SettlePnL; }); } }

        public double InitialMargin { get { return Sum(delegate (Position p) { return p.InitialMargin; }); } }

        public double MaintenanceMargin { get { return Sum(delegate (Position p) { return p.MaintenanceMargin; }); } }

        public double NetLiquidatingValue { get { return Account.OpeningCash + RealizedPnL + OpenPnL; } }

        private double Sum(Func<Position, double> value)
        {
            double sum = 0;
            foreach (Position position in account.AvgPositions)
                sum += value(position);
            return sum;
        }
    }

    /// <summary>
    /// The long or short side of a position, or its net: volume and average price.
    /// </summary>
    public class PositionSide
    {
        internal PositionSide(int volume, double price)
        {
            Volume = volume;
            Price = price;
        }

        public int Volume { get; private set; }

        public double Price { get; private set; }
    }

    /// <summary>
    /// A contract's net position: a fill against it closes it first, realizing the difference to
    /// its average price, and the rest opens it the other way. The stand-in charges no
    /// commissions, and settles nothing within its session; the contracts' currency is the
    /// account's, so currency figures equal the contract's.
    /// </summary>
    public class Position
    {
        private const double MaintenanceShare = 0.8;

        private int net;
        private double price;

        internal Position(Contract contract)
        {
            Contract = contract;
            Date = DateTime.Now;
        }

        public Contract Contract { get; private set; }

        public DateTime Date { get; private set; }

        public string DisplayContractSymbol { get { return Contract.Symbol; } }

        public PositionSide Long { get { return new PositionSide(Math.Max(net, 0), net > 0 ? price : 0); } }

        public PositionSide Short { get { return new PositionSide(Math.Max(-net, 0), net < 0 ? price : 0); } }

        public PositionSide Net { get { return new PositionSide(net, price); } }

        /// <summary>
        /// Open trade equity: the position valued at the last trade.
        /// </summary>
        public double OTE { get { return Math.Round((Market.PriceAt(Contract, DateTime.Now).LastPrice - price) * net * Contract.ContractSize, 2); } }

        public double Gain { get { return RealizedPnL + OTE; } }

        public double NetGain { get { return Gain - OpenCommissions - RealizedCommissions; } }

        public double OpenCommissions { get { return 0; } }

        public double RealizedCommissions { get { return 0; } }

        public double SettlePnL { get { return 0; } }

        public double InitialMargin { get { return Math.Abs(net) * Contract.BaseContract.Margin; } }

        public double MaintenanceMargin { get { return InitialMargin * MaintenanceShare; } }

        public double CurrencyOTE { get { return OTE; } }

        public double CurrencyGain { get { return Gain; } }

        public double CurrencyNetGain { get { return NetGain; } }

        public double CurrencySettlePnL { get { return SettlePnL; } }

        public double CurrencyInitialMargin { get { return InitialMargin; } }

        public double CurrencyMaintenanceMargin { get { return MaintenanceMargin; } }

        internal double RealizedPnL;

        internal void Add(int quantity, double fillPrice)
        {
            if (net == 0 || Math.Sign(net) == Math.Sign(quantity))
                price = (price * Math.Abs(net) + fillPrice * Math.Abs(quantity)) / Math.Abs(net + quantity);
            else
            {
                int closed = Math.Min(Math.Abs(quantity), Math.Abs(net));
                RealizedPnL += Math.Round((fillPrice - price) * closed * Math.Sign(net) * Contract.ContractSize, 2);
                if (Math.Abs(quantity) > Math.Abs(net))
                    price = fillPrice;
                else if (net + quantity == 0)
                    price = 0;
            }
            net += quantity;
        }
    }
}
