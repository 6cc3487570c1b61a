using System.ComponentModel;
using System.Drawing.Design;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.Simulation
{
    /// <summary>
    /// Sends the data its simulator replays as the market data of the instruments: each series
    /// belongs to the instrument named before the first dot of its name ("MSFT.Trade"), and its
    /// trades, quotes and bars are sent for that instrument (a bar as its open, then as itself).
    /// </summary>
    public class SimulationDataProvider : Provider, IMarketDataProvider
    {
        private Simulator simulator = new Simulator();

        public override byte Id
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "SimulationDataProvider"; }
        }

        public SimulationDataProvider()
        {
            simulator.NewObject += OnNewObject;
            ProviderManager.Add(this);
        }

        [Category(CATEGORY_SETTINGS), Editor(typeof(SimulatorDesign.SimulatorEditor), typeof(UITypeEditor))]
        public Simulator Simulator
        {
            get { return simulator; }
        }

        protected override void OnConnect()
        {
            SetStatus(ProviderStatus.Connected);
        }

        protected override void OnDisconnect()
        {
            simulator.Stop(false);
            SetStatus(ProviderStatus.Disconnected);
        }

        private void OnNewObject(SeriesObjectEventArgs args)
        {
            Instrument instrument = InstrumentManager.Instruments[args.Series.Name.Split('.')[0]];
            if (instrument == null)
                return;
            if (args.Object is Trade)
                OnNewTrade(instrument, (Trade)args.Object);
            else if (args.Object is Quote)
                OnNewQuote(instrument, (Quote)args.Object);
            else if (args.Object is Bar)
            {
                OnNewBarOpen(instrument, (Bar)args.Object);
                OnNewBar(instrument, (Bar)args.Object);
            }
        }
    }
}
