/*
 * Tests the shared download and security-definition dialogs. In the first two tests, the example
 * host opens the dialogs for Kibot, and OnDialog handlers registered beforehand drive each dialog
 * as it appears, setting selections, pressing buttons and reading its list. The third test opens a
 * DownloadForm directly on HeldProvider, which records requests and answers them only when told.
 * This lets the test check how many requests the form keeps in flight and what Clear does with
 * sent and unsent ones. Start sets the data type and a fixed week, then presses Start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.Shared.Data.Import.HistoricalData;
using DrameTix.Shared.Data.Import.Instruments;
using Xunit;
using static DrameTix.Tests.SharedDialogsTests;

namespace DrameTix.Tests
{
    /// <summary>
    /// The shared dialogs that import from a provider: the history download into the store and
    /// the security definitions as instruments, opened by the example host with Kibot on its
    /// stand-in, and the download's handling of its requests with a provider that answers when
    /// the test says.
    /// </summary>
    public class ProviderImportTests : IClassFixture<KibotTests.HostFixture>
    {
        /// <summary>
        /// Takes every request and answers none until Complete; a cancel is answered at once.
        /// </summary>
        private class HeldProvider : Provider, IHistoricalDataProvider
        {
            /// <summary>
            /// Requests in the order the form sent them; adds are locked because requests arrive
            /// from several threads.
            /// </summary>
            public readonly List<HistoricalDataRequest> Sent = new List<HistoricalDataRequest>();

            public override byte Id { get { return 0; } }

            public override string Name { get { return "Held"; } }

            /// <summary>
            /// Only Daily is offered, which is why the test starts a Daily download.
            /// </summary>
            public override HistoricalDataType DataType { get { return HistoricalDataType.Daily; } }

            public override void SendHistoricalDataRequest(HistoricalDataRequest request)
            {
                lock (Sent)
                    Sent.Add(request);
            }

            /// <summary>
            /// Answers a cancel at once by raising the cancelled event for the matching sent
            /// request, which moves its row to Cancelled.
            /// </summary>
            public override void CancelHistoricalDataRequest(string requestId)
            {
                OnHistoricalDataRequestCancelled(Sent.Find(request => request.RequestId == requestId), 0);
            }

            /// <summary>
            /// Completes the instrument's request, which frees a slot so the form sends the next
            /// request that is waiting.
            /// </summary>
            public void Complete(Instrument instrument)
            {
                OnHistoricalDataRequestCompleted(Sent.Find(request => request.Instrument == instrument), 0);
            }
        }

        public ProviderImportTests()
        {
            // Each test connects Kibot as the guest user before it runs.
            TestHost.Run("set Kibot Username guest", "connect Kibot");
        }

        [Fact]
        public void DownloadFillsTheStoreForTwoInstrumentsAndReportsARefusedRequest()
        {
            TestHost.Run("instrument DLA CS", "instrument DLB CS");
            string message = null;
            // The download form's handler is registered inside the selector's, so it is in place
            // before that form appears.
            OnDialog<InstrumentSelectorDialog>(selector =>
            {
                selector.SelectedInstruments = new[] { InstrumentManager.Instruments["DLA"], InstrumentManager.Instruments["DLB"] };
                selector.DialogResult = DialogResult.OK;
                OnDialog<DownloadForm>(form =>
                {
                    Start(form, HistoricalDataType.Daily);
                    // Waits up to 5000 ms for Close to be enabled again, which the test takes as
                    // the end of the download.
                    Pump(() => Find<Button>(form, "btnClose").Enabled, 5000);
                    // Kibot refuses bars of more than an hour.
                    Find<ComboBox>(form, "barSizeComboBox").SelectedItem = 7200;
                    Start(form, HistoricalDataType.Bar);
                    Pump(() => Find<Button>(form, "btnClose").Enabled, 5000);
                    // The refusal's text is in column 4 of the first row.
                    message = Find<ListView>(form, "listView1").Items[0].SubItems[4].Text;
                    form.Close();
                });
            });
            // Opening the dialog through the host runs the handlers above; the host then prints
            // the object counts of the stored series.
            string output = TestHost.Run("dialog Download Kibot");
            // Five daily objects each, the weekdays of January 1 to 7, 2024.
            Assert.Contains("DLA.Daily: 5 objects", output);
            Assert.Contains("DLB.Daily: 5 objects", output);
            Assert.Equal("Kibot: You can request only minute-based bar data with max 60 minutes aggregation period", message);
        }

        [Fact]
        public void SecurityDefinitionsListKibotsContractsAndAddTheCheckedOne()
        {
            int listed = 0;
            OnDialog<SecurityDefinitionListForm>(form =>
            {
                ListView list = Find<ListView>(form, "S20394");
                // Clicking this button fills the list with the provider's definitions.
                Find<Button>(form, "S20756").PerformClick();
                listed = list.Items.Count;
                foreach (ListViewItem item in list.Items)
                    item.Checked = item.Text == "ES";
                // Answers ahead of time the message box that the next click brings up.
                OnMessageBox(DialogResult.OK);
                Find<Button>(form, "S20596").PerformClick();
                form.Close();
            });
            string output = TestHost.Run("dialog SecurityDefinitions Kibot");
            // Two definitions were listed, and only the checked one was added.
            Assert.Equal(2, listed);
            Assert.Contains("Instrument ES (FUT) added", output);
            Assert.DoesNotContain("Instrument MSFT", output);
            Assert.Equal("ES", InstrumentManager.Instruments["ES"].SecurityID);
        }

        [Fact]
        public void DownloadKeepsToItsNumberOfRequestsAndClearCancelsThoseSent()
        {
            HeldProvider provider = new HeldProvider();
            List<Instrument> instruments = new List<Instrument>();
            foreach (string symbol in new[] { "DLC", "DLD", "DLE", "DLF" })
                instruments.Add(new Instrument(symbol, "CS"));
            using (DownloadForm form = new DownloadForm())
            {
                form.SetProvider(provider);
                OnDialog<InstrumentSelectorDialog>(selector =>
                {
                    selector.SelectedInstruments = instruments.ToArray();
                    selector.DialogResult = DialogResult.OK;
                });
                form.Show();
                // Waits for the selector's four instruments to fill the list.
                Until(() => Find<ListView>(form, "listView1").Items.Count == 4);
                // Allows two requests in flight at once.
                Find<TrackBar>(form, "trackBar1").Value = 2;
                Start(form, HistoricalDataType.Daily);
                Until(() => provider.Sent.Count == 2);
                // Pumps for another 200 ms to show that no third request goes out while both are
                // held.
                Pump(() => false, 200);
                Assert.Equal(2, provider.Sent.Count);
                // The form sends from pool threads, so the first two may arrive in either order.
                provider.Complete(instruments[0]);
                // Completing one frees a slot, so exactly one more request is sent.
                Until(() => provider.Sent.Count == 3);

                // Clear cancels the two sent, unanswered requests, which HeldProvider answers at
                // once; the unsent fourth stays Pending and nothing more is sent.
                Find<Button>(form, "btnClear").PerformClick();
                Until(() => Find<Button>(form, "btnClose").Enabled);
                Assert.Equal(3, provider.Sent.Count);
                List<string> statuses = new List<string>();
                foreach (ListViewItem item in Find<ListView>(form, "listView1").Items)
                    statuses.Add(item.SubItems[1].Text);
                Assert.Equal(new[] { "Done", "Cancelled", "Cancelled", "Pending" }, statuses);
            }
        }

        private static void Start(DownloadForm form, HistoricalDataType dataType)
        {
            Find<ComboBox>(form, "dataTypeComboBox").SelectedItem = dataType;
            // A fixed week of dates, so the expected counts stay the same from run to run.
            Find<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2024, 1, 1);
            Find<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2024, 1, 7);
            Find<Button>(form, "btnStart").PerformClick();
        }
    }
}
