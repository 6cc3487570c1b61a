/*
 * Opens the shared WinForms dialogs in the test's own process and drives them through their
 * controls, context menus and buttons. It then checks the store series they change or the files
 * they write. Controls are found by name with Find. Modal dialogs and message boxes are answered
 * by OnDialog, OnMessageBox and OnForm, which start a timer before the call that shows the dialog,
 * so the answer runs inside that dialog's modal loop. Work a form does after a click is waited on
 * with Until, which pumps messages while polling. Most tests use a fresh folder from
 * StoreTests.NewFolder. One works on DataManager.Server.File and first removes its series names,
 * and the host tests go through TestHost.Run dialog commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.File.Indexing;
using DrameTix.Instruments;
using DrameTix.Shared.Configuration;
using DrameTix.Shared.Controls;
using DrameTix.Shared.Data.Export.CSV;
using DrameTix.Shared.Data.Management.QuantServer;
using Xunit;

namespace DrameTix.Tests
{
    using File = System.IO.File;

    /// <summary>
    /// The shared dialogs (012) over stores of their own, or over the framework's store where the
    /// dialog takes it from DataManager. A dialog that a job opens is answered from within its
    /// modal loop.
    /// </summary>
    public class SharedDialogsTests
    {
        /// <summary>
        /// One fixed start time for all series, so expected timestamps, bar times and export lines
        /// can be written out.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 3, 4, 9, 30, 0);

        // The series list's context menu: new series, view, reindex, make bars, export, rename,
        // clear and delete, with separators between.
        private const int NewSeriesItem = 0, RenameItem = 9, ClearItem = 11, DeleteItem = 13;

        /// <summary>
        /// A series of trades one second apart from T0, priced 10, 11, 12, ...
        /// </summary>
        private static FileSeries Trades(DataFile file, string name, int count)
        {
            // Each trade goes in under its own time as key, with price 10 + i and size 100. For
            // example, i = 6 is at T0 + 6 s with price 16.
            FileSeries series = file.Series.Add(name);
            for (int i = 0; i < count; i++)
                series.Add(T0.AddSeconds(i), new Trade(T0.AddSeconds(i), 10 + i, 100));
            return series;
        }

        [Fact]
        public void SeriesManagerAddsRenamesClearsAndDeletesSeries()
        {
            // The form lists DataManager's store, so the test works on that store and removes its
            // names first, in case an earlier run left them.
            DataFile store = DataManager.Server.File;
            foreach (string name in new[] { "SMA.Trade", "SMB.Trade", "SMC.Trade" })
                if (store.Series.Contains(name))
                    store.Series.Remove(name);
            Trades(store, "SMA.Trade", 3);
            using (SeriesManagerForm form = new SeriesManagerForm())
            {
                form.Show();
                ListView list = Find<ListView>(form, "S26290");
                // Column 1 of the row holds the object count, 3 from Trades above.
                Assert.Equal("3", Row(list, "SMA.Trade").SubItems[1].Text);

                // The new series dialog gets SMB.Trade typed in and OK.
                OnDialog<NewSeriesDialog>(dialog => Accept(dialog, Find<TextBox>(dialog, "tbSeriesName"), "SMB.Trade"));
                list.ContextMenu.MenuItems[NewSeriesItem].PerformClick();
                // Rename acts on the selected row, so SMB.Trade is selected alone.
                Select(list, "SMB.Trade");
                OnDialog<RenameForm>(dialog => Accept(dialog, Find<TextBox>(dialog, "textBoxName"), "SMC.Trade"));
                list.ContextMenu.MenuItems[RenameItem].PerformClick();
                // The rename reaches the store, not just the list: the old name is gone from it.
                Assert.False(store.Series.Contains("SMB.Trade"));
                Assert.NotNull(Row(list, "SMC.Trade"));

                Select(list, "SMA.Trade");
                // Clear asks for confirmation first, and Yes lets it go on.
                OnMessageBox(DialogResult.Yes);
                list.ContextMenu.MenuItems[ClearItem].PerformClick();
                // Clearing keeps the series but leaves it with 0 objects.
                Assert.Equal(0, store.Series["SMA.Trade"].Count);
                // Both rows are selected, so one delete with one Yes removes both.
                Select(list, "SMA.Trade", "SMC.Trade");
                OnMessageBox(DialogResult.Yes);
                list.ContextMenu.MenuItems[DeleteItem].PerformClick();
                Assert.False(store.Series.Contains("SMA.Trade") || store.Series.Contains("SMC.Trade"));
                // The list drops the deleted row as well as the store.
                Assert.Null(Row(list, "SMA.Trade"));

                // The file node's last item lists the types the store holds.
                string firstType = null;
                // The handler closes the dialog itself after reading the first row's two columns
                // into firstType.
                OnDialog<RegisteredTypesForm>(dialog =>
                {
                    ListViewItem type = Find<ListView>(dialog, "listView").Items[0];
                    firstType = type.Text + " " + type.SubItems[1].Text;
                    dialog.Close();
                });
                // Nodes[0].Nodes[0] is taken as the file node, and item 9 of its menu opens the
                // registered types dialog.
                Find<TreeView>(form, "S26152").Nodes[0].Nodes[0].ContextMenu.MenuItems[9].PerformClick();
                Assert.Equal("1 DrameTix.Data.Trade", firstType);
            }
        }

        [Fact]
        public void ObjectViewerGoesToEditsAndDeletesObjects()
        {
            // A fresh folder, so the file holds only this test's series.
            string folder = StoreTests.NewFolder();
            DataFile file = new DataFile(folder);
            // Blocks of four, so an edit that is not written back is lost with its block.
            file.DefaultBlockSize = 4;
            // Ten trades at T0 + 0 to 9 s, priced 10 to 19. With blocks of four, they span three
            // blocks.
            FileSeries series = Trades(file, "OV.Trade", 10);
            // Writes the trades out before the viewer opens the series.
            series.Flush();
            using (ObjectViewer viewer = new ObjectViewer(series))
            {
                viewer.Show();
                ListView list = Find<ListView>(viewer, "vwDataSeries");
                // Position and time columns, then the Trade's Price and Size.
                Assert.Equal(new[] { "#", "DateTime", "Price", "Size" }, new[] { list.Columns[0].Text, list.Columns[1].Text, list.Columns[2].Text, list.Columns[3].Text });
                ContextMenu menu = list.ContextMenu;

                // A time between two trades goes to the one before it.
                OnDialog<GotoForm>(dialog =>
                {
                    // T0 + 6.5 s lies between trade 6 (T0 + 6 s) and trade 7, so the selection
                    // lands on index 6.
                    Find<DateTimePicker>(dialog, "timePicker").Value = T0.AddSeconds(6.5);
                    dialog.DialogResult = DialogResult.OK;
                });
                // Item 2 of the list's menu opens the go-to dialog.
                menu.MenuItems[2].PerformClick();
                Assert.Equal(6, list.SelectedIndices[0]);
                string shown = null;
                OnDialog<EditObjectForm>(dialog =>
                {
                    // The grid's rows: the position and time, then the record's shown fields.
                    PropertyGrid grid = Find<PropertyGrid>(dialog, "S3076");
                    // SelectedGridItem is a single row. Climbing Parent reaches the root, whose
                    // children are the categories and whose grandchildren are the rows.
                    GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    List<string> rows = new List<string>();
                    foreach (GridItem category in root.GridItems)
                        foreach (GridItem row in category.GridItems)
                        {
                            rows.Add(row.Label + "=" + row.Value);
                            // Only Price is changed, to 99.5, on trade 6, which was priced 16.
                            if (row.Label == "Price")
                                row.PropertyDescriptor.SetValue(grid.SelectedObject, 99.5);
                        }
                    shown = string.Join(" ", rows);
                    dialog.DialogResult = DialogResult.OK;
                });
                // Item 0 edits the selected object, trade 6 after the go-to.
                menu.MenuItems[0].PerformClick();
                // The rows were read before the Price edit, so shown holds Price=16 even though
                // the object now holds 99.5.
                Assert.Equal("S3036=6 S3056=" + T0.AddSeconds(6) + " Price=16 Size=100", shown);

                OnDialog<GotoForm>(dialog =>
                {
                    // This time the go-to is by index, to position 2.
                    Find<RadioButton>(dialog, "indexRadioButton").Checked = true;
                    Find<NumericUpDown>(dialog, "indexNumericUpDown").Value = 2;
                    dialog.DialogResult = DialogResult.OK;
                });
                menu.MenuItems[2].PerformClick();
                OnMessageBox(DialogResult.Yes);
                // Item 4 deletes the selected object, position 2 (price 12), once the message box
                // gets Yes.
                menu.MenuItems[4].PerformClick();
                // One of ten removed leaves nine rows.
                Assert.Equal(9, list.VirtualListSize);
            }
            // Flushed, then read through a new DataFile on the folder, so the checks see what was
            // written rather than the open series.
            series.Flush();
            FileSeries stored = new DataFile(folder).Series["OV.Trade"];
            // After position 2 is deleted, old positions 3 and 6 move down to 2 and 5. So
            // stored[1] is still 11, stored[2] holds the old 13, and stored[5] holds the edited
            // 99.5.
            Assert.Equal(new[] { 11.0, 13.0, 99.5 }, new[] { ((Trade)stored[1]).Price, ((Trade)stored[2]).Price, ((Trade)stored[5]).Price });
        }

        [Fact]
        public void ReindexFormSetsTheIndexerOfEverySeries()
        {
            string folder = StoreTests.NewFolder();
            DataFile file = new DataFile(folder);
            Trades(file, "RA.Trade", 3);
            Trades(file, "RB.Trade", 3);
            using (ReindexForm form = new ReindexForm(file, null))
            {
                form.Show();
                // The combo's index is set to the Indexer value cast to int.
                Find<ComboBox>(form, "comboBoxIndexer").SelectedIndex = (int)Indexer.None;
                Find<Button>(form, "buttonOK").PerformClick();
                // Waits, pumping messages, for the status label to read Completed.
                Until(() => Find<Label>(form, "labelStatus").Text == "Completed");
            }
            // Reopened from the folder, so each series' indexer is read back as written.
            foreach (FileSeries series in new DataFile(folder).Series)
                Assert.Equal(Indexer.None, series.Indexer);
        }

        [Fact]
        public void BarMakerFormMakesTheCompletedTimeBarsOfATradeSeries()
        {
            DataFile file = new DataFile(StoreTests.NewFolder());
            // The fifteen trades fall at T0 + 0, 10, ..., 140 s and are priced 10 to 24.
            FileSeries trades = file.Series.Add("BM.Trade");
            // Ten seconds apart over two and a half minutes.
            for (int i = 0; i < 15; i++)
                trades.Add(T0.AddSeconds(i * 10), new Trade(T0.AddSeconds(i * 10), 10 + i, 100));
            using (BarMakerForm form = new BarMakerForm(file, trades))
            {
                form.Show();
                // button1 starts the bar making, and button2 being enabled again is taken as its
                // end.
                Find<Button>(form, "button1").PerformClick();
                Until(() => Find<Button>(form, "button2").Enabled);
            }
            // The third minute's bar is still open when the trades end.
            FileSeries bars = file.Series["BM.XXX.Time.60"];
            // The first minute holds the six trades at 0 to 50 s: open 10, high 15, low 10, close
            // 15, volume 6 × 100 = 600. The second bar starts at T0 + 1 min, and the bar from 120
            // s stays open, so only two are stored.
            Assert.Equal(2, bars.Count);
            Bar first = (Bar)bars[0], second = (Bar)bars[1];
            Assert.Equal(new object[] { T0, 10.0, 15.0, 10.0, 15.0, 600L }, new object[] { first.DateTime, first.Open, first.High, first.Low, first.Close, first.Volume });
            Assert.Equal(T0.AddMinutes(1), second.DateTime);

            // Range bars can't be made at the trades' times: refused, with no series made.
            using (BarMakerForm form = new BarMakerForm(file, trades))
            {
                form.Show();
                // Picks range bars. The refusal's message box is answered with OK before the
                // click.
                Find<ComboBox>(form, "comboBox1").SelectedItem = BarType.Range;
                OnMessageBox(DialogResult.OK);
                Find<Button>(form, "button1").PerformClick();
                Until(() => Find<Button>(form, "button2").Enabled);
            }
            // No range series is left in the file.
            Assert.Null(file.Series["BM.XXX.Range.60"]);
        }

        [Fact]
        public void ExportSingleSeriesFormWritesTheSeriesToTheChosenFile()
        {
            string folder = StoreTests.NewFolder();
            string path = Path.Combine(folder, "trades.csv");
            using (ExportSingleSeriesForm form = new ExportSingleSeriesForm())
            {
                // The series is handed to the form before it opens.
                form.SetDataSeries(Trades(new DataFile(folder), "EX.Trade", 2));
                // The form under test is itself the modal dialog, so its handler types the path
                // and clicks OK from within ShowDialog.
                OnDialog<ExportSingleSeriesForm>(dialog =>
                {
                    Find<TextBox>(dialog, "tbPath").Text = path;
                    Find<Button>(dialog, "btnOk").PerformClick();
                });
                // The message box expected after the export is answered too, so ShowDialog can
                // return.
                OnMessageBox(DialogResult.OK);
                form.ShowDialog();
            }
            // A header, then one line per trade: time to the millisecond, price with two decimals,
            // then size.
            Assert.Equal(new[] { "Timestamp,Price,Size", "2024/03/04 09:30:00.000,10.00,100", "2024/03/04 09:30:01.000,11.00,100" }, File.ReadAllLines(path));
        }

        [Fact]
        public void ExportSeriesFormWritesEachKindInItsFormatToItsFolder()
        {
            string folder = StoreTests.NewFolder();
            DataFile file = new DataFile(folder);
            // A trade 250 ms after T0, so the export line shows its milliseconds.
            file.Series.Add("EA.Trade").Add(T0.AddMilliseconds(250), new Trade(T0.AddMilliseconds(250), 10.5, 100));
            file.Series.Add("EA.Quote").Add(T0, new Quote(T0, 10, 5, 10.25, 7));
            file.Series.Add("EA.Bar.Time.60").Add(T0, new Bar(T0, 1, 2, 0.5, 1.5, 100, 60));
            file.Series.Add("EA.Daily").Add(T0.Date, new Daily(T0.Date, 1, 2, 0.5, 1.5, 1000, 5));
            // A name that tells no kind is left out.
            file.Series.Add("EA").Add(T0, new Trade(T0, 1, 1));
            string export = Path.Combine(folder, "export");
            using (ExportSeriesForm form = new ExportSeriesForm())
            {
                // The series reach the form through FileDataServer.GetDataSeries over the file.
                form.SetDataSeriesList(new FileDataServer(file).GetDataSeries());
                form.Show();
                Find<TextBox>(form, "textBoxDir").Text = export;
                Find<Button>(form, "buttonExport").PerformClick();
                // buttonCancel being enabled again is taken as the export's end.
                Until(() => Find<Button>(form, "buttonCancel").Enabled);
            }
            // Counted across subfolders, since each kind is written to a folder of its own.
            Assert.Equal(4, Directory.GetFiles(export, "*.txt", System.IO.SearchOption.AllDirectories).Length);
            // Trades and quotes keep milliseconds, bars keep seconds, and dailies keep the date
            // only. Each file has its kind's header.
            Assert.Equal(new[] { "DATETIME,PRICE,SIZE", "2024/03/04 09:30:00.250,10.50,100" }, File.ReadAllLines(Path.Combine(export, "Trade", "EA.Trade.txt")));
            Assert.Equal(new[] { "DATETIME,BID,BIDSIZE,ASK,ASKSIZE", "2024/03/04 09:30:00.000,10.00,5,10.25,7" }, File.ReadAllLines(Path.Combine(export, "Quote", "EA.Quote.txt")));
            Assert.Equal(new[] { "DATETIME,OPEN,HIGH,LOW,CLOSE,VOLUME,OPENINT,SIZE", "2024/03/04 09:30:00,1.00,2.00,0.50,1.50,100,0,60" }, File.ReadAllLines(Path.Combine(export, "Bar", "EA.Bar.Time.60.txt")));
            Assert.Equal(new[] { "DATE,OPEN,HIGH,LOW,CLOSE,VOLUME,OPENINT", "2024/03/04,1.00,2.00,0.50,1.50,1000,5" }, File.ReadAllLines(Path.Combine(export, "Daily", "EA.Daily.txt")));
        }

        [Fact]
        public void NewInstrumentTakesEachListedTypeAndLeavesAnEmptyCodeToOther()
        {
            using (NewInstrumentForm dialog = new NewInstrumentForm())
            {
                ComboBox types = Find<ComboBox>(dialog, "cmbSecType");
                // An empty code leaves the combo on Other.
                dialog.SetSecurityType("");
                Assert.Equal("Other", types.Text);
                Find<TextBox>(dialog, "txtSymbol").Text = "XF";
                // Picking the listed name Exchange traded fund gives the code ETF through
                // SecurityType.
                types.SelectedIndex = types.FindStringExact("Exchange traded fund");
                Assert.Equal("ETF", dialog.SecurityType);
                // With a symbol and a type set, OK is enabled.
                Assert.True(Find<Button>(dialog, "btnOK").Enabled);
            }
        }

        [Fact]
        public void HostAddsTheNewDialogsObjectsToTheInstrumentsSeries()
        {
            // Answers the dialog the host opens for the dialog NewInstrument command. The host
            // then prints the added instrument.
            OnDialog<NewInstrumentForm>(dialog =>
            {
                dialog.SetSecurityType("FUT");
                Accept(dialog, Find<TextBox>(dialog, "txtSymbol"), "NWI");
            });
            Assert.Contains("Instrument NWI (FUT) added", TestHost.Run("dialog NewInstrument"));

            OnDialog<NewTradeForm>(dialog =>
            {
                Find<DateTimePicker>(dialog, "DateTime").Value = T0;
                Find<NumericUpDown>(dialog, "TradePrice").Value = 12.5m;
                Find<NumericUpDown>(dialog, "TradeSize").Value = 7;
                dialog.DialogResult = DialogResult.OK;
            });
            // The trade dialog's values come back in the printed NWI.Trade summary: one object at
            // T0, with Price 12.5 and Size 7.
            Assert.Contains("NWI.Trade: 1 objects, the last " + T0 + " Price=12.5 Size=7", TestHost.Run("dialog NewTrade NWI"));
            OnDialog<NewQuoteForm>(dialog =>
            {
                Find<NumericUpDown>(dialog, "BidPrice").Value = 12;
                Find<NumericUpDown>(dialog, "AskPrice").Value = 13;
                dialog.DialogResult = DialogResult.OK;
            });
            Assert.Contains("NWI.Quote: 1 objects", TestHost.Run("dialog NewQuote NWI"));
            OnDialog<NewDailyForm>(dialog =>
            {
                // S4034 is set to 11, which the host prints back as Close=11.
                Find<NumericUpDown>(dialog, "S4034").Value = 11;
                dialog.DialogResult = DialogResult.OK;
            });
            Assert.Contains("Close=11", TestHost.Run("dialog NewDaily NWI"));
            // Checked in DataManager's store as well as in the printed output.
            Assert.Equal(1, DataManager.Server.File.Series["NWI.Daily"].Count);

            // A series name missing from the store gives the host's message instead of a viewer.
            Assert.Contains("No series NOPE.Trade in the data store", TestHost.Run("dialog ObjectViewer NOPE.Trade"));
        }

        [Fact]
        public void HostGivesTheAssembliesChosenInTheGacBrowser()
        {
            OnDialog<GacBrowserForm>(dialog =>
            {
                foreach (ListViewItem item in Find<ListView>(dialog, "S892").Items)
                    item.Selected = item.Text == "System.Windows.Forms" && item.SubItems[1].Text == "4.0.0.0";
                dialog.DialogResult = DialogResult.OK;
            });
            Assert.Contains("Selected System.Windows.Forms, Version=4.0.0.0", TestHost.Run("dialog GacBrowser"));
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants by Name. With no match, the empty array's [0] throws, and a
            // control of another type fails the cast, so the test fails at the lookup.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The first control of the type, looked for depth first.
        /// </summary>
        internal static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                // A control of type T is returned before its own children are searched. Otherwise
                // its subtree is searched, and null means none was found there.
                T found = control as T ?? Find<T>(control);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static ListViewItem Row(ListView list, string text)
        {
            // Null when no row's text matches, which tests use to check that a row is gone.
            foreach (ListViewItem item in list.Items)
                if (item.Text == text)
                    return item;
            return null;
        }

        private static void Select(ListView list, params string[] texts)
        {
            // Sets Selected on every row, so rows not named are deselected.
            foreach (ListViewItem item in list.Items)
                item.Selected = Array.IndexOf(texts, item.Text) >= 0;
        }

        /// <summary>
        /// Types the text into the box and closes the dialog with OK.
        /// </summary>
        private static void Accept(Form dialog, Control box, string text)
        {
            box.Text = text;
            // Setting DialogResult on a modal form closes it, so ShowDialog returns OK.
            dialog.DialogResult = DialogResult.OK;
        }

        internal static void OnDialog<T>(Action<T> act) where T : Form
        {
            // Matches the exact type, so a subclass's window is not answered.
            OnForm(form => form.GetType() == typeof(T), form => act((T)form));
        }

        internal static void OnMessageBox(DialogResult answer)
        {
            // Matched by the type's name only.
            OnForm(form => form.GetType().Name == "MessageBoxForm", form => form.DialogResult = answer);
        }

        /// <summary>
        /// Acts on the newest shown window that matches, from the modal loop that shows it: the
        /// timer ticks only while this thread handles its messages.
        /// </summary>
        internal static void OnForm(Func<Form, bool> match, Action<Form> act)
        {
            // A WinForms timer, so Tick runs on this thread during whatever message loop is
            // running, including a dialog's modal loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form found = null;
                // The last visible match in OpenForms is kept and taken as the newest.
                foreach (Form form in Application.OpenForms)
                    if (form.Visible && match(form))
                        found = form;
                // No match yet, so it ticks again after 50 ms.
                if (found == null)
                    return;
                // Disposed before act, so the action runs once even if act pumps messages or opens
                // another modal loop.
                timer.Dispose();
                act(found);
            };
            timer.Start();
        }

        /// <summary>
        /// Handles the windows' messages until done, for up to ten seconds.
        /// </summary>
        internal static void Until(Func<bool> done)
        {
            // Then checks done() once more, failing the test if ten seconds passed without it.
            Pump(done, 10000);
            Assert.True(done());
        }

        /// <summary>
        /// Handles the windows' messages until done or the time is up. It asserts nothing, so
        /// it may run in a dialog's modal loop, where a failure would stop the loop, not the test.
        /// </summary>
        internal static void Pump(Func<bool> done, int milliseconds)
        {
            // Runs up to milliseconds / 10 rounds of a 10 ms sleep, checking done before each. For
            // example, 10000 gives at most 1000 rounds.
            for (int i = 0; i < milliseconds / 10 && !done(); i++)
            {
                // DoEvents lets the forms, their timers and their status updates run on this
                // thread.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
