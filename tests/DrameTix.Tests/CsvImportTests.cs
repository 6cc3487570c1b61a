/*
 * Templates are built with Make. For the wizard test they are saved to template.ini and the host's
 * ImportWizard is driven through the SharedDialogsTests helpers. The other tests run an Engine
 * directly through Import and Run. Run waits until the engine reports Stopped, so results are read
 * only after a finished import. Results are read from DataManager.Server.File.Series and
 * InstrumentManager, which all tests share; each test therefore writes under symbols that no other
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.Instruments;
using DrameTix.Shared.Data.Import.CSV;
using Xunit;

namespace DrameTix.Tests
{
    using File = System.IO.File;

    /// <summary>
    /// The CSV import (012): the host's wizard over templates saved in the template file, and the
    /// engine's rules run on the engine itself. Series and instruments go to the framework's store
    /// and lists, under symbols of each test's own.
    /// </summary>
    public class CsvImportTests
    {
        [Fact]
        public void WizardImportsDailyTradeAndQuoteFilesWithTheirSavedTemplates()
        {
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            // The third line has a date that can't be read, so the error dialog opens once during
            // the daily import.
            File.WriteAllLines(Path.Combine(folder, "CSVD.csv"), new[] { "Date,Open,High,Low,Close,Volume", "2024-01-02,10,11,9.5,10.5,1000", "2024-01-0x,11,12,10,11,500", "2024-01-03,10.5,12,10,11.5,2000" });
            File.WriteAllLines(Path.Combine(folder, "trades.txt"), new[] { "CSVT;2024-03-04 09:30:00;150.5;100", "CSVT;2024-03-04 09:30:01;150.75;200" });
            File.WriteAllLines(Path.Combine(folder, "CSVQ.quotes"), new[] { "09:30:00\t150.4\t300\t150.6\t400" });
            // Trades take the symbol from a column. The quote file has only a time, so its date is
            // set by hand to 2024-03-05. The daily file skips one header line.
            Template trades = Make(DataType.Trade, Separator.Semicolon, "Symbol", "DateTime", "Price", "Size");
            trades.SymbolOptions.Option = SymbolOption.Column;
            Template quotes = Make(DataType.Quote, Separator.Tab, "Time", "Bid", "BidSize", "Ask", "AskSize");
            quotes.DateOptions.DateType = DateType.Manually;
            quotes.DateOptions.Date = new DateTime(2024, 3, 5);
            Template daily = Make(DataType.Daily, Separator.Comma, "Date=yyyy-MM-dd", "Open", "High", "Low", "Close", "Volume");
            daily.CSVOptions.HeaderLineCount = 1;
            TemplateCollection templates = new TemplateCollection();
            foreach (Template template in new[] { daily, trades, quotes })
            {
                // Each template is named after its data type, the name that ImportWithWizard picks
                // with FindStringExact.
                template.Name = template.DataOptions.DataType.ToString();
                templates.Add(template);
            }
            TemplateXmlDocument document = new TemplateXmlDocument();
            document.WriteTemplates(templates);
            // The wizard's Load button reads templates from this file in the installation's ini
            // folder.
            document.Save(Path.Combine(Framework.Installation.IniDir.FullName, "template.ini"));

            string error = null;
            // The handler is registered before the import. It records the message and skips the
            // bad line, so the daily import ends with 2 of its 3 data lines.
            SharedDialogsTests.OnDialog<ErrorDialog>(dialog =>
            {
                error = SharedDialogsTests.Find<Label>(dialog, "errorLabel").Text;
                SharedDialogsTests.Find<Button>(dialog, "skipLineButton").PerformClick();
            });
            // A single file or a wildcard pattern can be passed to the dialog command.
            Assert.Contains("CSVD.Daily: 2 objects", ImportWithWizard(folder + "/CSVD.csv", "Daily"));
            Assert.Equal("CSVD.csv, line 3: Date \"2024-01-0x\" is not a date of the format yyyy-MM-dd", error);
            Assert.Contains("CSVT.Trade: 2 objects", ImportWithWizard(folder + "/*.txt", "Trade"));
            Assert.Contains("CSVQ.Quote: 1 objects", ImportWithWizard(folder + "/*.quotes", "Quote"));

            FileSeriesList store = DataManager.Server.File.Series;
            // Index 1 is the 2024-01-03 bar, because the bad line in between was skipped.
            Daily day = (Daily)store["CSVD.Daily"][1];
            Assert.Equal(new object[] { new DateTime(2024, 1, 3), 10.5, 11.5, 2000L }, new object[] { day.DateTime, day.Open, day.Close, day.Volume });
            Trade trade = (Trade)store["CSVT.Trade"][1];
            Assert.Equal(new object[] { new DateTime(2024, 3, 4, 9, 30, 1), 150.75, 200 }, new object[] { trade.DateTime, trade.Price, trade.Size });
            Quote quote = (Quote)store["CSVQ.Quote"][0];
            // The quote's date is the template's set date plus the file's time. AskSize is the
            // fifth field, 400.
            Assert.Equal(new object[] { new DateTime(2024, 3, 5, 9, 30, 0), 150.4, 400 }, new object[] { quote.DateTime, quote.Bid, quote.AskSize });
            // CreateInstrument, set by Make, created the instrument with security type CS.
            Assert.Equal("CS", InstrumentManager.Instruments["CSVT"].SecurityType);
        }

        [Fact]
        public void EngineReadsEachColumnByItsTypeWithTheTemplatesCultureAndFormats()
        {
            // The Skipped column drops "x". Under de-DE, "1,5" reads as 1.5 and "1.000" as 1000. A
            // bar size of 300 appears in the series name "CSVB.Bar.Time.300", and the manual
            // symbol CSVB replaces the file name.
            Template bars = Make(DataType.Bar, Separator.Semicolon, "Skipped", "Date=dd.MM.yyyy", "Time", "Open", "High", "Low", "Close", "Volume", "OpenInt");
            bars.CSVOptions.CultureInfo = new CultureInfo("de-DE");
            bars.DataOptions.BarSize = 300;
            bars.SymbolOptions.Option = SymbolOption.Manually;
            bars.SymbolOptions.Name = "CSVB";
            Assert.Empty(Import(bars, false, Write("bars.txt", "x;04.03.2024;09:35;1,5;2;1;1,75;1.000;7")));
            Bar bar = (Bar)DataManager.Server.File.Series["CSVB.Bar.Time.300"][0];
            Assert.Equal(new object[] { new DateTime(2024, 3, 4, 9, 35, 0), 1.5, 2.0, 1.0, 1.75, 1000L, 7L, 300L }, new object[] { bar.DateTime, bar.Open, bar.High, bar.Low, bar.Close, bar.Volume, bar.OpenInt, bar.Size });
        }

        [Fact]
        public void EngineTakesTheSymbolFromAColumnOrTheFileNameAndNamesTheSeries()
        {
            string file = Write("CSVF.prices.txt", "CSVS1,2024-03-04 09:30:00,10,1", "CSVS2,2024-03-04 09:30:05,20,2");
            Template byColumn = Make(DataType.Trade, Separator.Comma, "Symbol", "DateTime", "Price", "Size");
            byColumn.SymbolOptions.Option = SymbolOption.Column;
            // From the Symbol column, CSVS1 and CSVS2 get one trade each.
            Import(byColumn, false, file);
            Template byName = Make(DataType.Trade, Separator.Comma, "Skipped", "DateTime", "Price", "Size");
            // From the file name with the extension cut, the symbol is "CSVF.prices" and its
            // series "CSVF.prices.Trade" takes both lines.
            Import(byName, false, file);
            // With the extension kept and a custom suffix, the series becomes
            // "CSVF.prices.txt-ticks".
            byName.SymbolOptions.CutFileExt = false;
            byName.SeriesOptions.Option = SeriesNameOption.Custom;
            byName.SeriesOptions.SeriesSuffix = "-ticks";
            Import(byName, false, file);

            FileSeriesList store = DataManager.Server.File.Series;
            Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { store["CSVS1.Trade"].Count, store["CSVS2.Trade"].Count, store["CSVF.prices.Trade"].Count, store["CSVF.prices.txt-ticks"].Count });
            Assert.Equal(20.0, ((Trade)store["CSVS2.Trade"][0]).Price);
        }

        [Fact]
        public void EngineReportsTheLinesItCantReadAndATestRunWritesNothing()
        {
            // CreateInstrument is off, so CSVE2, which is never created, is an error. CSVE1 is
            // created below before the run.
            Template quotes = Make(DataType.Quote, Separator.Comma, "Symbol", "Date", "Time=HH:mm", "Bid", "BidSize", "Ask", "AskSize");
            quotes.SymbolOptions.Option = SymbolOption.Column;
            quotes.OtherOptions.CreateInstrument = false;
            string file = Write("errors.csv", "CSVE1,2024-03-04,09:30,10,1,11,2", "CSVE1,2024-03-04,09:31,10,1,11", "CSVE1,2024-03-04,09:32,abc,1,11,2", "CSVE2,2024-03-04,09:33,10,1,11,2");
            new Instrument("CSVE1", "CS");
            Assert.Equal(new[] { "2: The line has no field for the AskSize column", "3: Bid \"abc\" is not a number", "4: Instrument CSVE2 is not defined" }, Import(quotes, true, file));
            Assert.Null(DataManager.Server.File.Series["CSVE1.Quote"]);

            // Cleared before the run writes to it, the series holds only the lines read.
            DataManager.AddDataSeries(InstrumentManager.Instruments["CSVE1"], "Quote").Add(new DateTime(2024, 1, 1), new Quote(new DateTime(2024, 1, 1), 1, 1, 2, 2));
            quotes.OtherOptions.ClearSeries = true;
            List<string> statuses = new List<string>();
            Engine engine = Engine.GetEngine(DataType.Quote);
            engine.FileStatusChanged += (sender, e) => statuses.Add(e.Status + " " + e.ObjectCount);
            engine.Error += (sender, e) => engine.SkipCurrentFile();
            Run(engine, quotes, false, file);
            Assert.Equal(new[] { "Importing 0", "Aborted 1" }, statuses);
            Quote quote = (Quote)DataManager.Server.File.Series["CSVE1.Quote"][0];
            Assert.Equal(new DateTime(2024, 3, 4, 9, 30, 0), quote.DateTime);
            Assert.Equal(1, DataManager.Server.File.Series["CSVE1.Quote"].Count);
        }

        [Fact]
        public void TemplateIsCompletedWhenItHasTheColumnsAndNamesItsDataTypeNeeds()
        {
            Template trades = Make(DataType.Trade, Separator.Comma, "Date", "Price");
            trades.SymbolOptions.Option = SymbolOption.Column;
            trades.SeriesOptions.Option = SeriesNameOption.Custom;
            // The messages come in this order: the Symbol column required by SymbolOption.Column,
            // the date or time columns, the Size column, and the series name, which the Custom
            // option requires while its suffix is empty.
            Assert.Equal(new[] { "The Symbol column is not set", "Neither the DateTime column nor the Date and Time columns are set", "The Size column is not set", "No series name is entered" }, trades.Validate());
            Assert.False(trades.IsCompleted);

            Template daily = Make(DataType.Daily, Separator.Comma, "Date", "Open", "High", "Low", "Close");
            // Volume is not required for Daily.
            Assert.Empty(daily.Validate());
            Assert.True(daily.IsCompleted);
            // As a Bar template with a date set by hand, only the Time column is missing.
            daily.DataOptions.DataType = DataType.Bar;
            daily.DateOptions.DateType = DateType.Manually;
            Assert.Equal(new[] { "The Time column is not set" }, daily.Validate());
        }

        /// <summary>
        /// Opens the host's wizard on the files, loads the saved template of that name, goes to
        /// the import page, imports and closes the wizard once the import has stopped.
        /// </summary>
        private static string ImportWithWizard(string files, string template)
        {
            SharedDialogsTests.OnDialog<ImportWizard>(wizard =>
            {
                ComboBox templates = SharedDialogsTests.Find<ComboBox>(wizard, "templateComboBox");
                // The template list entry whose text matches the name exactly is selected; Load
                // reads it and Next moves to the import page.
                templates.SelectedIndex = templates.FindStringExact(template);
                SharedDialogsTests.Find<Button>(wizard, "loadButton").PerformClick();
                SharedDialogsTests.Find<Button>(wizard, "nextButton").PerformClick();
                ToolBar toolBar = SharedDialogsTests.Find<ToolBar>(wizard, "S13906");
                // The fifth toolbar button is clicked by calling the toolbar's non-public
                // OnButtonClick through reflection, the call a user's click would lead to.
                typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(toolBar.Buttons[4]) });
                Button close = SharedDialogsTests.Find<Button>(wizard, "closeButton");
                // The form handler closes the wizard once it sees the close button enabled.
                SharedDialogsTests.OnForm(form => form == wizard && close.Enabled, form => close.PerformClick());
            });
            // The dialog handler must be registered before this command opens the wizard. The
            // host's printed output, with the per-series object counts, is returned.
            return TestHost.Run("dialog CsvImport " + files);
        }

        /// <summary>
        /// A template of the data type and separator with a column for each name, "Type=format"
        /// where it has a format; the symbol comes from the file name and instruments are created.
        /// </summary>
        private static Template Make(DataType dataType, Separator separator, params string[] columns)
        {
            Template template = new Template();
            template.DataOptions.DataType = dataType;
            template.CSVOptions.Separator = separator;
            // Every template from Make creates missing instruments unless a test turns it off.
            template.OtherOptions.CreateInstrument = true;
            foreach (string name in columns)
            {
                string[] parts = name.Split('=');
                Column column = new Column();
                // The part before '=' must be a ColumnType name, or Enum.Parse throws. With no '='
                // the format is empty.
                column.ColumnType = (ColumnType)Enum.Parse(typeof(ColumnType), parts[0]);
                column.ColumnFormat = parts.Length > 1 ? parts[1] : "";
                template.Columns.Add(column);
            }
            return template;
        }

        private static string Write(string name, params string[] lines)
        {
            // A new folder for each file keeps same-named files from different tests apart.
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, name), lines);
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Runs an engine of the template's data type over the file and gives the lines it
        /// reported, "number: message".
        /// </summary>
        private static List<string> Import(Template template, bool test, string file)
        {
            List<string> errors = new List<string>();
            Engine engine = Engine.GetEngine(template.DataOptions.DataType);
            // Each reported line is recorded as "number: message" in the order the engine raises
            // them.
            engine.Error += (sender, e) => errors.Add(e.LineNumber + ": " + e.Message);
            Run(engine, template, test, file);
            return errors;
        }

        private static void Run(Engine engine, Template template, bool test, string file)
        {
            // Start returns before the import ends, so Until polls until the engine's state is
            // Stopped.
            engine.Start(new[] { new FileInfo(file) }, template, test);
            SharedDialogsTests.Until(() => engine.State == EngineState.Stopped);
        }
    }
}
