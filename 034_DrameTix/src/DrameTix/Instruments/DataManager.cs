using DrameTix.Data;
using DrameTix.File;

namespace DrameTix.Instruments
{
    /// <summary>
    /// The framework's data series: its Server keeps them in the DataFile in
    /// Framework.Installation.QUANTDAT, opened at the first use. An instrument's series are named
    /// after its symbol, a dot, then the series' own name ("MSFT.Trade"). The array lengths (-1
    /// for each one's default) and the default bar are settings the framework's users read.
    /// </summary>
    public static class DataManager
    {
        private static FileDataServer server;

        static DataManager()
        {
            BarArrayLength = -1;
            TradeArrayLength = -1;
            QuoteArrayLength = -1;
            FundamentalArrayLength = -1;
            CorporateActionArrayLength = -1;
            DefaultBarType = BarType.Time;
            DefaultBarSize = 60;
        }

        public static FileDataServer Server
        {
            get
            {
                if (server == null)
                    server = new FileDataServer(new DataFile(Framework.Installation.QUANTDAT.FullName));
                return server;
            }
        }

        public static int BarArrayLength { get; set; }

        public static int TradeArrayLength { get; set; }

        public static int QuoteArrayLength { get; set; }

        public static int FundamentalArrayLength { get; set; }

        public static int CorporateActionArrayLength { get; set; }

        public static BarType DefaultBarType { get; set; }

        public static long DefaultBarSize { get; set; }

        /// <summary>
        /// The instrument's series of that name, or null when there is none.
        /// </summary>
        public static IDataSeries GetDataSeries(Instrument instrument, string name)
        {
            return Server.GetDataSeries(instrument.Symbol + "." + name);
        }

        public static IDataSeries AddDataSeries(Instrument instrument, string name)
        {
            return Server.AddDataSeries(instrument.Symbol + "." + name);
        }
    }
}
