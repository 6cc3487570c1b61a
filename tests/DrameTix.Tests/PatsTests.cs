using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the PATS provider (Id 21) on the stand-in of the native PATS API;
    /// the provider logs on five seconds after the host link comes up.
    /// </summary>
    public class PatsTests : IClassFixture<PatsTests.HostFixture>
    {
        public class HostFixture : IDisposable
        {
            public HostFixture()
            {
                TestHost.Run("instrument PS1 FUT 21 ES|DEC24 CME", "instrument PS2 FUT 21 FDAX|DEC24 EUREX", "set 21 UserID alice");
            }

            /// <summary>
            /// Logging off stops the stand-in's callbacks, which must not reach a runtime that is
            /// shutting down.
            /// </summary>
            public void Dispose()
            {
                TestHost.Run("disconnect 21");
            }
        }

        private static IProvider Pats
        {
            get { return ProviderManager.Providers[(byte)21]; }
        }

        public PatsTests()
        {
            if (Pats.Status != ProviderStatus.Connected)
                TestHost.RunUntil("status ONLINE", "set 21 Password secret", "connect 21");
        }

        [Fact]
        public void ContractBrowserListsTheContracts()
        {
            string[] contracts = null;
            EditorService.Edit(Pats, "SessionData", form =>
            {
                contracts = Array.ConvertAll(Flatten(SharedDialogsTests.Find<TreeView>(form, "S2146").Nodes), node => node.FullPath);
                return DialogResult.OK;
            });
            Assert.Equal(new string[] { @"Exchanges\CME\CL\JAN25", @"Exchanges\CME\ES\DEC24", @"Exchanges\CME\ES\MAR25", @"Exchanges\EUREX\FDAX\DEC24" },
                Array.FindAll(contracts, path => path.Split('\\').Length == 4));
        }

        [Fact]
        public void MarketDataStreamsForTwoContracts()
        {
            TestHost.RunUntil("quote PS2", "marketdata 21 PS1", "marketdata 21 PS2");
            TestHost.RunUntil("quote PS1");
        }

        [Fact]
        public void OrdersFillWorkAmendAndCancel()
        {
            TestHost.RunUntil("Fill FILLED filled 2 of 2", "order 21 PS1 buy market 2");
            string order = TestHost.Order("order 21 PS2 buy limit 3 100", "New NEW filled 0 of 3");
            string replace = Regex.Match(TestHost.RunUntil("Replace REPLACED filled 0 of 4", "replace " + order + " 4 101.5"), @"Replace (H\d+) for").Groups[1].Value;
            TestHost.RunUntil(replace + " Canceled CANCELED", "cancel " + replace);
            // A filled or cancelled order is no longer known; an amend that crosses the market fills.
            string cancel = Regex.Match(TestHost.Run("cancel " + replace), @"Cancel (H\d+) for").Groups[1].Value;
            TestHost.WaitFor("cancel reject " + cancel + " (UnknownOrder)");
            order = TestHost.Order("order 21 PS1 sell limit 1 100000", "New NEW filled 0 of 1");
            TestHost.RunUntil("Fill FILLED filled 1 of 1", "replace " + order + " 1 1");
        }

        /// <summary>
        /// An amend that the broker reports pending (status 10) with no replace request of the
        /// provider's, as one made outside it, is reported under the order's own ClOrdID.
        /// </summary>
        [Fact]
        public void AmendPendingWithoutAReplaceRequestIsReported()
        {
            FIX.NewOrderSingle order = new FIX.NewOrderSingle();
            order.ClOrdID = "EXT1";
            order.Symbol = "PS1";
            order.OrderQty = 1;
            object tracker = Activator.CreateInstance(Pats.GetType().Assembly.GetType("Orders.OrderTracker"), new object[] { order });
            TestHost.Run();
            Internals.Call(Pats, "ReportPendingReplace", tracker);
            Assert.Contains("execution report EXT1 PendingReplace PendingReplace", TestHost.Printed());
        }

        [Fact]
        public void OrdersTheHostRefusesAreRejected()
        {
            TestHost.RunUntil("Rejected filled 0 of 1 at 0 Trader account may not trade", "set 21 TraderAccount TRADER2", "order 21 PS1 buy market 1");
            TestHost.RunUntil("Rejected filled 0 of 1 at 0 Unknown trader account", "set 21 TraderAccount NOBODY", "order 21 PS1 buy market 1", "set 21 TraderAccount TRADER1");
        }

        [Fact]
        public void RefusedLogonGivesItsError()
        {
            TestHost.RunUntil("error Invalid user ID or password", "disconnect 21", "set 21 Password", "connect 21");
            Assert.Equal(ProviderStatus.Connecting, Pats.Status);
            TestHost.Run("disconnect 21");
        }

        private static TreeNode[] Flatten(TreeNodeCollection nodes)
        {
            System.Collections.Generic.List<TreeNode> all = new System.Collections.Generic.List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                all.Add(node);
                all.AddRange(Flatten(node.Nodes));
            }
            return all.ToArray();
        }
    }
}
