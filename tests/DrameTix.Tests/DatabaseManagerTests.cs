/*
 * Tests the Database Manager's main form and its single-instance check. The assembly attribute
 * makes all tests in this assembly run one at a time, because they share the framework's data
 * folder and change XDG_CONFIG_HOME for the whole process. The first test counts sizes in the file
 * overview. The second starts a separate copy of the program and checks that
 * Framework.IsAlreadyRunning sees it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DatabaseManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrameTix.Tests
{
    using File = System.IO.File;

    public class DatabaseManagerTests : IDisposable
    {
        public void Dispose()
        {
            TestEnvironment.ClearStore();
        }

        [Fact]
        public void OverviewListsEachFileSizeAndTheTotal()
        {
            DirectoryInfo data = Framework.Installation.QUANTDAT;
            foreach (FileInfo file in data.GetFiles())
                file.Delete();
            // 1200 + 3000 + 45 = 4245 bytes, the total the label must show.
            File.WriteAllBytes(Path.Combine(data.FullName, "file.xml"), new byte[1200]);
            File.WriteAllBytes(Path.Combine(data.FullName, ".data"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(data.FullName, "instrument.sdf"), new byte[45]);

            using (DatabaseManagerForm form = new DatabaseManagerForm())
            {
                ListView files = SharedDialogsTests.Find<ListView>(form, "fileList");
                Assert.Equal(8, files.Items.Count);
                Assert.Equal(Helper.ToXXXString(1200), files.Items[0].SubItems[1].Text);
                // The list has rows for files that do not exist, and these show "-" for their
                // size.
                Assert.Equal("-", files.Items[1].SubItems[1].Text);
                Assert.Equal(Helper.ToXXXString(3000), files.Items[3].SubItems[1].Text);
                Assert.Equal("Total: " + Helper.ToXXXString(4245) + " bytes", SharedDialogsTests.Find<Label>(form, "totalLabel").Text);
            }
        }

        [Fact]
        public void SecondCopySeesTheFirstRunning()
        {
            string configHome = Path.Combine(Path.GetTempPath(), "drametix-first-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + new Uri(typeof(DatabaseManagerForm).Assembly.CodeBase).LocalPath + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            // A fresh config home keeps the first copy apart from this test run, and stderr is
            // kept so a crash can be reported.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            using (Process first = Process.Start(start))
            {
                try
                {
                    // The first copy creates the framework's folders only after it holds the lock.
                    string logs = Path.Combine(configHome, "DrameTix", "logs");
                    // The folder is polled for up to 300 × 100 ms, which is 30 seconds.
                    for (int i = 0; i < 300 && !Directory.Exists(logs); i++)
                        Thread.Sleep(100);
                    Assert.True(Directory.Exists(logs), first.HasExited ? first.StandardError.ReadToEnd() : "");

                    // Pointing this process at the same config home makes the check find the lock
                    // that the first copy holds.
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
                    Assert.True(Framework.IsAlreadyRunning);
                }
                finally
                {
                    // The environment variable is set back and the first copy is killed even if an
                    // assertion failed.
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnvironment.ConfigHome);
                    if (!first.HasExited)
                        first.Kill();
                }
            }
        }
    }
}
