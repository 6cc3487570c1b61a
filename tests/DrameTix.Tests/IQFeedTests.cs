using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the IQFeed plug-in (005) through the stand-in of the other host's
    /// API. IQFeed finds its installation in the registry, starts the IQConnect stand-in from the
    /// current folder as it starts IQConnect, and connects to it on the ports the registry names.
    /// </summary>
    public class IQFeedTests : IClassFixture<IQFeedTests.HostFixture>
    {
        public class HostFixture
        {
            public HostFixture()
            {
                // What an installation of IQFeed writes: where it is (Mono keeps it under
                // MONO_REGISTRY_PATH), and the ports of IQConnect, where no earlier run left them.
                // IQFeed reads the ports once a process, so they are there before it connects.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DTN\IQFeed"))
                    key.SetValue("EXEDIR", AppDomain.CurrentDomain.BaseDirectory);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DTN\IQFeed\Startup"))
                    foreach (string name in new string[] { "Level1Port", "Level2Port", "LookupPort", "AdminPort" })
                        if (key.GetValue(name) == null)
                        {
                            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                            free.Start();
                            key.SetValue(name, ((IPEndPoint)free.LocalEndpoint).Port.ToString());
                            free.Stop();
                        }
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                TestHost.Run("instrument IQ1 CS IQFeed MSFT", "instrument IQ2 FUT IQFeed @ESH26", "instrument IQ3 CS IQFeed msft", "set IQFeed UseLevel2 true", "connect IQFeed");
                Assert.Contains("IQFeed: status ONLINE", TestHost.WaitFor("IQFeed: status"));
            }
        }

        private static string History(string command)
        {
            TestHost.Run(command);
            string output = null;
            TestHost.Until(() => (output = TestHost.Printed()).Contains(" completed, ") || output.Contains(" error: "));
            return output;
        }

        [Fact]
        public void StreamsTwoSymbolsAndStopsOne()
        {
            string[] items = { "quote IQ1", "trade IQ1", "depth IQ1", "quote IQ2", "trade IQ2", "depth IQ2" };
            // Quotes and trades, then the book: bid and offer at the market depth of the whole book.
            TestHost.Run("marketdata IQFeed IQ1", "marketdata IQFeed IQ1 01 0", "marketdata IQFeed IQ2", "marketdata IQFeed IQ2 01 0");
            string output = TestHost.WaitFor(items);
            // The futures book has five levels, the stock's the one of its market.
            Assert.Matches("depth IQ2 .* Bid \\w+ 4 Price", output);
            Assert.DoesNotMatch("depth IQ1 .* Bid \\w+ 1 Price", output);

            TestHost.Run("unsubscribe IQFeed IQ1", "unsubscribe IQFeed IQ1 01 0");
            TestHost.WaitFor("trade IQ2");
            TestHost.Run();
            output = TestHost.WaitFor("trade IQ2", "depth IQ2");
            TestHost.Run("unsubscribe IQFeed IQ2", "unsubscribe IQFeed IQ2 01 0");
            Assert.Contains("quote IQ2", output);
            // IQ1's last time bar may still close at its end.
            Assert.DoesNotMatch("(quote|trade|depth) IQ1", output);
        }

        [Fact]
        public void HistoryOfTicksBarsAndDays()
        {
            // Friday and Monday, 13 trades a session each; each morning's extended-hours trade is
            // left out.
            Assert.Contains("completed, 26 objects", History("history IQFeed IQ1 trade 2024-01-05 2024-01-08"));
            string bars = History("history IQFeed IQ1 bar 2024-01-05 2024-01-08 1800");
            Assert.Contains("completed, 26 objects", bars);
            // IQFeed stamps a bar at its end; the host gets it at its begin.
            Assert.Contains("bar 01/08/2024 15:30:00", bars);
            Assert.Contains("completed, 5 objects", History("history IQFeed IQ1 daily 2024-01-01 2024-01-07"));
        }

        [Fact]
        public void UnknownSymbolAndEmptyRangeAreErrors()
        {
            Assert.Contains("error: Invalid Symbol", History("history IQFeed IQ3 daily 2024-01-01 2024-01-07"));
            Assert.Contains("error: NO_DATA", History("history IQFeed IQ1 daily 2024-01-06 2024-01-07"));
        }
    }
}
