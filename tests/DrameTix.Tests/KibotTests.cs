/*
 * Runs the Kibot plug-in's history, contract-list and login paths through the test host against a
 * local KibotServer.Server, which the plug-in reaches as its web proxy. The fixture starts the
 * server once for the class and stops it at the end. The constructor sets the user name and
 * connects before every test, which matters because RejectedLoginDisconnects clears the name and
 * leaves the provider disconnected. Each test checks the lines the host prints.
 */
using System;
using System.Net;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host loads the Kibot plug-in from the test folder and drives it by its
    /// commands against the stand-in server, which it reaches as a proxy.
    /// </summary>
    public class KibotTests : IClassFixture<KibotTests.HostFixture>
    {
        public class HostFixture : IDisposable
        {
            /// <summary>
            /// The server is given port 0, and the port it actually uses is read back from
            /// Server.Port. Contracts are symbol:kind pairs, and the bond's kind is the one the
            /// plug-in leaves out of its list.
            /// </summary>
            public readonly KibotServer.Server Server = new KibotServer.Server(0, new string[] { "MSFT:STOCKS", "ES:FUTURES", "XYZ:BONDS" });

            public HostFixture()
            {
                Server.Start();
                // Setting the process-wide default proxy sends every WebRequest that has no proxy
                // of its own to the local server, whatever host the plug-in names.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
                TestHost.Run("instrument KBT1 CS Kibot MSFT");
            }

            public void Dispose()
            {
                Server.Stop();
            }
        }

        public KibotTests()
        {
            TestHost.Run("set Kibot Username guest", "connect Kibot");
        }

        [Fact]
        public void BarsForASymbolAndDateRange()
        {
            // Friday and Monday: the weekend between gives no bars, each session 13 half hours.
            string output = TestHost.Run("history Kibot KBT1 bar 2024-01-05 2024-01-08 1800");
            Assert.Contains("completed, 26 objects", output);
            Assert.Contains("bar 01/08/2024 15:30:00", output);
        }

        [Fact]
        public void DailyBarsAndTicks()
        {
            // 2024-01-01 is a Monday, so the range holds five weekdays and five daily bars, since
            // the weekend gives none.
            Assert.Contains("completed, 5 objects", TestHost.Run("history Kibot KBT1 daily 2024-01-01 2024-01-07"));
            Assert.Contains("completed, 20 objects", TestHost.Run("history Kibot KBT1 tick 2024-01-05 2024-01-05"));
        }

        [Fact]
        public void ContractListAsSecurityDefinitions()
        {
            string output = TestHost.Run("secdef Kibot");
            // The bond is not a kind Kibot supports, so two of three are listed.
            Assert.Contains("of 2: MSFT CS", output);
            Assert.Contains("of 2: ES FUT", output);
            // The last argument filters the list by kind, so only the future remains and the count
            // drops from 2 to 1.
            Assert.Contains("of 1: ES FUT", TestHost.Run("secdef Kibot * FUT"));
        }

        [Fact]
        public void EmptyRangeCompletesWithNoObjects()
        {
            // A weekend: the service answers its no-data line.
            Assert.Contains("completed, 0 objects", TestHost.Run("history Kibot KBT1 daily 2024-01-06 2024-01-07"));
        }

        [Fact]
        public void RefusedDataTypeIsPrintedAsAnError()
        {
            Assert.Contains("error HistoricalDataType \"Trade\" is not supported", TestHost.Run("history Kibot KBT1 trade 2024-01-05 2024-01-05"));
        }

        [Fact]
        public void RefusedBarSizesAreErrors()
        {
            // Bar sizes are in seconds (1800 is a half hour), so 90 is not a whole minute and 7200
            // is 120 minutes, over the 60-minute limit. Each size breaks a different rule.
            Assert.Contains("error: Kibot: You can request only minute-based bar data", TestHost.Run("history Kibot KBT1 bar 2024-01-05 2024-01-05 90"));
            Assert.Contains("with max 60 minutes aggregation period", TestHost.Run("history Kibot KBT1 bar 2024-01-05 2024-01-05 7200"));
        }

        [Fact]
        public void RejectedLoginDisconnects()
        {
            // With no user name the server answers 401, and the provider drops to Disconnected;
            // the constructor reconnects before the next test.
            string output = TestHost.Run("set Kibot Username", "history Kibot KBT1 daily 2024-01-01 2024-01-07", "list");
            Assert.Contains("error: Error: 401 Invalid user name or password", output);
            Assert.Equal(ProviderStatus.Disconnected, ProviderManager.Providers["Kibot"].Status);
        }

        [Fact]
        public void CancelledRequestSaysSo()
        {
            IHistoricalDataProvider kibot = (IHistoricalDataProvider)ProviderManager.Providers["Kibot"];
            HistoricalDataRequest request = new HistoricalDataRequest();
            request.Instrument = DrameTix.Instruments.InstrumentManager.Instruments["KBT1"];
            request.DataType = HistoricalDataType.Daily;
            request.BeginDate = new DateTime(2024, 1, 1);
            request.EndDate = new DateTime(2024, 1, 31);
            TestHost.Run();
            // The cancel is issued before the send, using the request's id. The assertion requires
            // that such an early cancel still ends the request as cancelled rather than letting it
            // run.
            kibot.CancelHistoricalDataRequest(request.RequestId);
            kibot.SendHistoricalDataRequest(request);
            Assert.Contains(request.RequestId + " cancelled", TestHost.Printed());
        }
    }
}
