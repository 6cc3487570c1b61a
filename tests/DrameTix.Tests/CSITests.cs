/*
 * Each test connects plug-in 19 through the host in the constructor and picks up the provider by
 * its listed name. The host prints the provider's errors, and the tests read them back to check
 * daily history, other data types and the symbol lookup. RollLogic parsing and formatting are
 * checked apart from the provider.
 */
using System;
using DrameTix.CSI;
using DrameTix.Instruments;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host loads the CSI plug-in (Id 19; its name is the placeholder S2322) with the
    /// UA stand-in beside it. Its dates are written and read with a hidden date format (see the
    /// README), so a request stops there; an open range reaches UA's market lookup.
    /// </summary>
    public class CSITests
    {
        private readonly CSIData csi;

        /// <summary>
        /// xUnit builds a new instance for each test, so "connect 19" runs again before every test.
        /// The CSIData field always comes from ProviderManager rather than a new object.
        /// </summary>
        public CSITests()
        {
            TestHost.Run("connect 19");
            csi = (CSIData)ProviderManager.Providers["S2322"];
        }

        [Fact]
        public void ConnectsToUAAndReadsItsVersion()
        {
            Assert.True(csi.IsConnected);
            Assert.Contains("API_VERSION = 2.10.7", TestHost.Run("props 19"));
        }

        [Fact]
        public void DailyHistoryStopsAtTheHiddenDateFormat()
        {
            // The instrument is given the provider's name and the symbol MSFT. A daily range with
            // real dates reaches the date formatting, which fails with the standard .NET
            // FormatException message, printed after the provider's name.
            string output = TestHost.Run("instrument CSI1 CS S2322 MSFT", "history 19 CSI1 daily 2024-01-02 2024-01-31");
            Assert.Contains("S2322: error Input string was not in a correct format.", output);
        }

        [Fact]
        public void OtherDataTypesAreCancelled()
        {
            // A trade request is not served. The host reports the request as cancelled, and the
            // provider raises its own error S714.
            string output = TestHost.Run("instrument CSI2 CS", "history 19 CSI2 trade 2024-01-02 2024-01-31");
            Assert.Contains("cancelled", output);
            Assert.Contains("S2322: error S714", output);
        }

        [Fact]
        public void UnknownSymbolIsRefused()
        {
            TestHost.Run("instrument XYZ CS");
            // GetHistory returns null instead of throwing. The error only shows in the host's
            // printed output, read back with Printed.
            Assert.Null(csi.GetHistory(InstrumentManager.Instruments["XYZ"], DateTime.MinValue, DateTime.MaxValue));
            Assert.Contains("S2322: error CSIData::MarketNumber. Did not find the symbol. root:XYZ", TestHost.Printed());
        }

        [Theory]
        [InlineData("N22A151F05")]
        [InlineData("B4K0000T02")]
        [InlineData("P3T151")]
        [InlineData("G12051")]
        [InlineData("C")]
        public void RollCodesReadAndWriteBack(string code)
        {
            // Parsing and then formatting must give the same string, for codes from ten characters
            // down to one.
            Assert.Equal(code, new RollLogic(code).ToString());
        }

        [Fact]
        public void BadRollCodes()
        {
            // Both codes are refused in the constructor with NotSupportedException. The B4K9900T02
            // code is accepted and gives a roll day of 31.
            Assert.Throws<NotSupportedException>(() => new RollLogic("X4K0000T02"));
            Assert.Throws<NotSupportedException>(() => new RollLogic("G13051"));
            Assert.Equal(31, new RollLogic("B4K9900T02").DayOfMonthToRoll);
            RollLogic roll = new RollLogic();
            // The MonthsPriorToRoll setter accepts 99 but throws on 10, so it checks the value it
            // is given.
            roll.MonthsPriorToRoll = 99;
            Assert.Throws<NotSupportedException>(() => roll.MonthsPriorToRoll = 10);
        }
    }
}
