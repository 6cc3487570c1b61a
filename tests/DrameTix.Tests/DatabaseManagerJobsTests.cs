/*
 * Runs the Database Manager's data-series tools against a real store. WriteStore fills the data
 * folder with three series in blocks of 100, and each test then drives one tool: the series list
 * form, the check and repair dialogs, defragmentation, and changing the data location. Controls
 * are looked up by name through SharedDialogsTests.Find, and Dispose clears the store after each
 * test. The tests only read the store after it has been closed or flushed, because the data is
 * checked on disk.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DatabaseManager;
using DatabaseManager.DataSeries.Management;
using DatabaseManager.DataSeries.Management.CheckAndRepair;
using DatabaseManager.Location;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.Shared.Data.Management.QuantServer;
using Xunit;

namespace DrameTix.Tests
{
    using File = System.IO.File;

    public class DatabaseManagerJobsTests : IDisposable
    {
        public void Dispose()
        {
            TestEnvironment.ClearStore();
        }

        /// <summary>
        /// A fixed start, with trades one second apart and bars one minute apart, makes first and
        /// last times predictable.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 3, 4, 9, 30, 0);

        /// <summary>
        /// Empties the framework's data folder and writes a store of blocks of 100 there: 250
        /// trades of MSFT, 30 of IBM and 60 bars of MSFT.
        /// </summary>
        private static string WriteStore()
        {
            string folder = Framework.Installation.QUANTDAT.FullName;
            foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
                file.Delete();
            DataFile store = new DataFile(folder);
            // With blocks of 100, the 250 MSFT trades fill three blocks (100, 100 and 50), which
            // the damage test relies on.
            store.DefaultBlockSize = 100;
            FileSeries msft = store.Series.Add("MSFT.Trade");
            for (int i = 0; i < 250; i++)
                msft.Add(T0.AddSeconds(i), new Trade(T0.AddSeconds(i), 100 + i, 10));
            FileSeries ibm = store.Series.Add("IBM.Trade");
            for (int i = 0; i < 30; i++)
                ibm.Add(T0.AddSeconds(i), new Trade(T0.AddSeconds(i), 50, 10));
            FileSeries bars = store.Series.Add("MSFT.Bar.Time.60");
            for (int i = 0; i < 60; i++)
                bars.Add(T0.AddMinutes(i), new Bar(T0.AddMinutes(i), 1, 2, 0.5, 1.5, 100, 60));
            // Closing writes everything to disk before the tests reopen the folder with new
            // DataFile instances.
            store.Close();
            return folder;
        }

        [Fact]
        public void SeriesListShowsCountsAndTimesAndSortsByColumn()
        {
            WriteStore();
            using (DataSeriesForm form = new DataSeriesForm())
            {
                ListView list = SharedDialogsTests.Find<ListView>(form, "seriesList");
                ListViewItem msft = list.Items[0];
                // The columns are name, count in n0 format, first time, last time (T0 + 249 s for
                // the 250th trade), and then the two texts shown.
                Assert.Equal(new[] { "MSFT.Trade", 250.ToString("n0"), T0.ToString(), T0.AddSeconds(249).ToString(), "DateTime", "Valid" }, new[] { msft.SubItems[0].Text, msft.SubItems[1].Text, msft.SubItems[2].Text, msft.SubItems[3].Text, msft.SubItems[4].Text, msft.SubItems[5].Text });
                Assert.Equal(1, msft.ImageIndex);
                form.Show();
                // Sorting by column 1, the count, in ascending order puts IBM (30) first, the bars
                // (60) in the middle and MSFT (250) last.
                form.SortByColumn(1);
                Assert.Equal("IBM.Trade", list.Items[0].Text);
                Assert.Equal("MSFT.Trade", list.Items[2].Text);
            }
        }

        [Fact]
        public void CheckFindsADamagedSeriesAndRepairKeepsWhatCanBeRead()
        {
            string folder = WriteStore();
            byte[] data = File.ReadAllBytes(Path.Combine(folder, ".data"));
            // Inside the second block of MSFT's trades.
            data[3000] ^= 0xFF;
            File.WriteAllBytes(Path.Combine(folder, ".data"), data);

            // The store is reopened after the byte was flipped, so the check reads the damaged
            // file.
            DataFile store = new DataFile(folder);
            FileSeries[] all = new FileSeries[] { store.Series[0], store.Series[1], store.Series[2] };
            CheckDataSeriesForm check = new CheckDataSeriesForm();
            check.Init(all);
            check.ShowDialog();
            Assert.Null(check.Report.Error);
            // Only MSFT's trades are reported; the other two series stay intact.
            DataSeriesError error = Assert.Single(check.Report.Errors);
            Assert.Same(all[0], error.Series);
            Assert.IsType<InvalidDataException>(error.Exception);
            // 150 recoverable objects are 250 minus the 100 of the damaged block; the first and
            // last recoverable times are those of the first and third blocks, T0 and T0 + 249 s.
            Assert.Equal(150, error.RecoverableObjectCount);
            Assert.Equal(T0, error.FirstRecoverableDateTime);
            Assert.Equal(T0.AddSeconds(249), error.LastRecoverableDateTime);

            RepairDataSeriesForm repair = new RepairDataSeriesForm();
            repair.Init(store, new FileSeries[] { error.Series });
            repair.ShowDialog();
            Assert.Null(repair.Result.Error);
            store.Close();

            FileSeries repaired = new DataFile(folder).Series["MSFT.Trade"];
            Assert.Equal(150, repaired.Count);
            // Price is 100 + i, so index 99 holds i = 99 (199) and index 100 holds i = 200 (300):
            // trades 100 to 199 are gone.
            Assert.Equal(199.0, ((Trade)repaired[99]).Price);
            Assert.Equal(300.0, ((Trade)repaired[100]).Price);
        }

        [Fact]
        public void DefragmentationShrinksTheStoreAndKeepsEveryObject()
        {
            string folder = WriteStore();
            DataFile store = new DataFile(folder);
            store.Series.Remove("IBM.Trade");
            for (int i = 0; i < 100; i++)
                store.Series["MSFT.Trade"].RemoveAt(0);
            // Flushing after removing IBM and MSFT's first 100 trades leaves unused space in
            // .data, which the size taken next includes.
            store.Flush();
            long before = new FileInfo(Path.Combine(folder, ".data")).Length;

            using (DefragmentForm form = new DefragmentForm(store))
            {
                form.Show();
                Control status = SharedDialogsTests.Find<Control>(form, "labelStatus");
                SharedDialogsTests.Find<Button>(form, "buttonOK").PerformClick();
                // Messages are pumped until the status label reads Completed, for up to 10
                // seconds, so the form's work can finish.
                SharedDialogsTests.Pump(() => status.Text == "Completed", 10000);
                Assert.Equal("Completed", status.Text);
            }
            store.Close();

            Assert.True(new FileInfo(Path.Combine(folder, ".data")).Length < before);
            store = new DataFile(folder);
            Assert.Equal(150, store.Series["MSFT.Trade"].Count);
            // 150 trades remain, the last being i = 249 at price 349, and the 60 bars are
            // untouched.
            Assert.Equal(349.0, ((Trade)store.Series["MSFT.Trade"][149]).Price);
            Assert.Equal(60, store.Series["MSFT.Bar.Time.60"].Count);
        }

        [Fact]
        public void ChangeOfLocationCopiesTheStoreAndTakesEffectAtTheNextStart()
        {
            string folder = WriteStore();
            DirectoryInfo target = new DirectoryInfo(StoreTests.NewFolder());
            try
            {
                ChangeLocationTool.Change(DatabaseInfo.GetDatabase(), new ChangeLocationInfo(target, ChangeLocationAction.CopyFiles));
                // The running installation keeps the old folder, while a new FrameworkInstallation
                // reads the target, so the change only takes effect at the next start.
                Assert.Equal(folder, Framework.Installation.QUANTDAT.FullName);
                Assert.Equal(target.FullName, new FrameworkInstallation().QUANTDAT.FullName);
                Assert.Equal(250, new DataFile(target.FullName).Series["MSFT.Trade"].Count);

                // Copied onto the folder it is already in, the store stays readable.
                ChangeLocationTool.Change(DatabaseInfo.GetDatabase(), new ChangeLocationInfo(new DirectoryInfo(folder + "/"), ChangeLocationAction.CopyFiles));
                Assert.Equal(250, new DataFile(folder).Series["MSFT.Trade"].Count);

                DirectoryInfo other = new DirectoryInfo(StoreTests.NewFolder());
                // ChangeOnly moves the setting without copying, so the new folder stays empty.
                ChangeLocationTool.Change(DatabaseInfo.GetDatabase(), new ChangeLocationInfo(other, ChangeLocationAction.ChangeOnly));
                Assert.Empty(other.GetFiles());
                Assert.Equal(other.FullName, new FrameworkInstallation().QUANTDAT.FullName);
            }
            finally
            {
                // Resetting the location lets later tests and ClearStore work on the original
                // folder.
                Framework.Installation.SetDataLocation(new DirectoryInfo(folder));
            }
        }
    }
}
