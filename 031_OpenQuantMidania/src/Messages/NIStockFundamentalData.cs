/*
 * Decodes a 354-byte fundamentals reply for one security. The header is split off through
 * Message.GetHeader into HeaderMessage. The eighteen fields after it sit at offsets chained from
 * this class's own headerLen of 26, and each is copied into a helper array and converted.
 * Identifiers and names become trimmed ASCII, prices become invariant-culture doubles, and the
 * block factor, volume and message ID become integers.
 */
using System;
using System.Text;
using System.Globalization;

namespace OpenQuant.Midania.Messages
{
    public class NIStockFundamentalData
    {
        public HeaderMessage header;
        
        /// <summary>
        /// Read from the ten-byte field at abc1Pos, the first field after the header.
        /// </summary>
        public int OriginalMessageID { get; set; }

        /// <summary>
        ///  From xml specifications
        /// </summary>
        public const Int32 messageType = 3505; // NIFundamentalsData
        /// <summary>
        /// Each position is the previous position plus its length, so widths and order must change
        /// together. The chain ends at tradingPeriodPos 344 + 10 = 354, equal to totalLen.
        /// </summary>
        public const Int32 totalLen = 354;

        /// <summary>
        /// Written as a literal 26 rather than Message.headerLen, and every field offset below is
        /// built on it.
        /// </summary>
        public const Int32 headerLen = 26;
        public const Int32 abc1Len = 10;
        public const Int32 mdiLen = 30;
        public const Int32 topicIDLen = 10;
        public const Int32 symbolLen = 30;
        public const Int32 isinLen = 30;
        public const Int32 cusipLen = 30;
        public const Int32 sedolLen = 30;
        /// <summary>
        /// Five bytes, so an unsigned block factor can be at most 99999.
        /// </summary>
        public const Int32 blockFactorLen = 5;
        public const Int32 securityNameLen = 50;
        public const Int32 currencyLen = 3;
        public const Int32 primaryExchangeLen = 10;
        public const Int32 closeBasePriceLen = 13;
        public const Int32 openPriceLen = 13;
        public const Int32 prevOpenPriceLen = 13;
        public const Int32 floorPriceLen = 13;
        public const Int32 ceilingPriceLen = 13;
        public const Int32 dailyVolumeLen = 15;
        public const Int32 tradingPeriodLen = 10;

        /// <summary>
        /// Worked offsets: message ID 26, MDI 36, topic ID 66, symbol 76, ISIN 106, CUSIP 136,
        /// SEDOL 166, block factor 196, name 201, currency 251, exchange 254, close/base 264, open
        /// 277, previous open 290, floor 303, ceiling 316, volume 329 and trading period 344.
        /// </summary>
        public const Int32 headerPos = 0;
        public const Int32 abc1Pos = headerPos + headerLen;
        public const Int32 mdiPos = abc1Pos + abc1Len;
        public const Int32 topicIDPos = mdiPos + mdiLen;
        public const Int32 symbolPos = topicIDPos + topicIDLen;
        public const Int32 isinPos = symbolPos + symbolLen;
        public const Int32 cusipPos = isinPos + isinLen;
        public const Int32 sedolPos = cusipPos + cusipLen;
        public const Int32 blockFactorPos = sedolPos + sedolLen;
        public const Int32 securityNamePos = blockFactorPos + blockFactorLen;
        public const Int32 currencyPos = securityNamePos + securityNameLen;
        public const Int32 primaryExchangePos = currencyPos + currencyLen;
        public const Int32 closeBasePricePos = primaryExchangePos + primaryExchangeLen;
        public const Int32 openPricePos = closeBasePricePos + closeBasePriceLen;
        public const Int32 prevOpenPricePos = openPricePos + openPriceLen;
        public const Int32 floorPricePos = prevOpenPricePos + prevOpenPriceLen;
        public const Int32 ceilingPricePos = floorPricePos + floorPriceLen;
        public const Int32 dailyVolumePos = ceilingPricePos + ceilingPriceLen;
        public const Int32 tradingPeriodPos = dailyVolumePos + dailyVolumeLen;

        /// <summary>
        /// String, MarketDataIdentifier
        /// </summary>
        public string MDI { get; set; }
        /// <summary>
        /// String, identifier for this request, echoed in reply
        /// </summary>
        public string TopicID { get; set; }
        /// <summary>
        /// String, MarketDataIdentifier for security
        /// </summary>
        public string Symbol { get; set; }
        /// <summary>
        /// String, ISIN for security, blank if not applicable
        /// </summary>
        public string ISIN { get; set; }
        /// <summary>
        /// String, CUSIP for security, blank if not applicable
        /// </summary>
        public string Cusip { get; set; }
        /// <summary>
        /// String, SEDOL for security, blank if not applicable
        /// </summary>
        public string Sedol { get; set; }
        /// <summary>
        /// Short, stock split factor, seldom used, value of 1 normally
        /// </summary>
        public Int32 BlockFactor { get; set; }
        /// <summary>
        /// String, securuty name
        /// </summary>
        public string SecurityName { get; set; }
        /// <summary>
        /// String, currency code of security
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// String, primary exchange code for security
        /// </summary>
        public string PrimaryExchange { get; set; }

        /// <summary>
        /// Parsed from a 13-byte field with InvariantCulture, so '.' is the decimal separator on
        /// any locale.
        /// </summary>
        public Double CloseBasePrice { get; set; }

        public Double OpenPrice { get; set; }

        public Double PrevOpenPrice { get; set; }

        public Double FloorPrice { get; set; }

        public Double CeilingPrice { get; set; }

        /// <summary>
        /// A 15-digit field can hold values beyond Int32, so it is read as Int64.
        /// </summary>
        public Int64 DailyVolume { get; set; }

        /// <summary>
        /// The trimmed text of the last ten bytes, 344–353.
        /// </summary>
        public string TradingPeriod { get; set; }

        /// <summary>
        /// The input must hold at least 354 bytes, or BlockCopy throws ArgumentException before any
        /// field after the header is set.
        /// </summary>
        public NIStockFundamentalData(byte[] input)
        {            
            // get only the header part
            byte[] headerBytes = Message.GetHeader(input);
            // The header is parsed by HeaderMessage, and this class reads none of its bytes
            // itself.
            header = new HeaderMessage(headerBytes);

            // Most helper array sizes are literals that match the Len constants, so changing a
            // width means updating both the constant and its array.
            byte[] originalMessageIDArray = new byte[10];
            byte[] mdiArray = new byte[30];
            byte[] topicIDArray = new byte[10];
            byte[] symbolArray = new byte[30];
            byte[] isinArray = new byte[30];
            byte[] cusipIDArray = new byte[30];
            byte[] sedolArray = new byte[30];
            byte[] blockFactorArray = new byte[5];
            byte[] securityNameArray = new byte[securityNameLen];
            byte[] currencyArray = new byte[3];
            byte[] primaryExchangeArray = new byte[10];
            byte[] closeBasePriceArray = new byte[13];
            byte[] openPriceArray = new byte[13];
            byte[] prevOpenPriceArray = new byte[13];
            byte[] floorPriceArray = new byte[13];
            byte[] ceilingPriceArray = new byte[13];
            byte[] dailyVolumeArray = new byte[dailyVolumeLen];
            byte[] tradingPeriodArray = new byte[10];

            System.Buffer.BlockCopy(input, abc1Pos, originalMessageIDArray, 0, abc1Len);
            System.Buffer.BlockCopy(input, mdiPos, mdiArray, 0, mdiLen);
            System.Buffer.BlockCopy(input, topicIDPos, topicIDArray, 0, topicIDLen);
            System.Buffer.BlockCopy(input, symbolPos, symbolArray, 0, symbolLen);
            System.Buffer.BlockCopy(input, isinPos, isinArray, 0, isinLen);
            System.Buffer.BlockCopy(input, cusipPos, cusipIDArray, 0, cusipLen);
            System.Buffer.BlockCopy(input, sedolPos, sedolArray, 0, sedolLen);
            System.Buffer.BlockCopy(input, blockFactorPos, blockFactorArray, 0, blockFactorLen);
            System.Buffer.BlockCopy(input, securityNamePos, securityNameArray, 0, securityNameLen);
            System.Buffer.BlockCopy(input, currencyPos, currencyArray, 0, currencyLen);
            System.Buffer.BlockCopy(input, primaryExchangePos, primaryExchangeArray, 0, primaryExchangeLen);
            System.Buffer.BlockCopy(input, closeBasePricePos, closeBasePriceArray, 0, closeBasePriceLen);
            System.Buffer.BlockCopy(input, openPricePos, openPriceArray, 0, openPriceLen);
            System.Buffer.BlockCopy(input, prevOpenPricePos, prevOpenPriceArray, 0, prevOpenPriceLen);
            System.Buffer.BlockCopy(input, floorPricePos, floorPriceArray, 0, floorPriceLen);
            System.Buffer.BlockCopy(input, ceilingPricePos, ceilingPriceArray, 0, ceilingPriceLen);
            System.Buffer.BlockCopy(input, dailyVolumePos, dailyVolumeArray, 0, dailyVolumeLen);
            System.Buffer.BlockCopy(input, tradingPeriodPos, tradingPeriodArray, 0, tradingPeriodLen);

            // Int32.Parse tolerates surrounding spaces, so a space-padded ID parses, but a blank
            // field throws FormatException.
            OriginalMessageID = Int32.Parse(System.Text.Encoding.ASCII.GetString(originalMessageIDArray));
            // Trimming drops the space padding, so an unused ISIN, CUSIP or SEDOL becomes an empty
            // string, not null.
            MDI = System.Text.Encoding.ASCII.GetString(mdiArray).Trim();
            TopicID = System.Text.Encoding.ASCII.GetString(topicIDArray).Trim();
            Symbol = System.Text.Encoding.ASCII.GetString(symbolArray).Trim();
            ISIN = System.Text.Encoding.ASCII.GetString(isinArray).Trim();
            Cusip = System.Text.Encoding.ASCII.GetString(cusipIDArray).Trim();
            Sedol = System.Text.Encoding.ASCII.GetString(sedolArray).Trim();

            // The block factor is the only numeric field allowed to be blank. After trimming, an
            // empty string sets BlockFactor to 0 instead of throwing, while "    1" gives 1.
            string blockFactorString = System.Text.Encoding.ASCII.GetString(blockFactorArray).Trim();
            if (!string.IsNullOrWhiteSpace(blockFactorString))
                BlockFactor = Int32.Parse(blockFactorString);
            else
                BlockFactor = 0;

            // Name, currency and exchange are trimmed as well, so a 50-byte name "XYZ" followed by
            // 47 spaces becomes "XYZ".
            SecurityName = System.Text.Encoding.ASCII.GetString(securityNameArray).Trim();
            Currency = System.Text.Encoding.ASCII.GetString(currencyArray).Trim();
            PrimaryExchange = System.Text.Encoding.ASCII.GetString(primaryExchangeArray).Trim();

            // Prices are not trimmed first because Double.Parse itself accepts leading and
            // trailing whitespace. "     12345.67" gives 12345.67 on any locale, while an
            // all-blank price throws FormatException.
            CloseBasePrice = Double.Parse(System.Text.Encoding.ASCII.GetString(closeBasePriceArray), System.Globalization.CultureInfo.InvariantCulture);
            OpenPrice = Double.Parse(System.Text.Encoding.ASCII.GetString(openPriceArray), System.Globalization.CultureInfo.InvariantCulture);
            PrevOpenPrice = Double.Parse(System.Text.Encoding.ASCII.GetString(prevOpenPriceArray), System.Globalization.CultureInfo.InvariantCulture);
            FloorPrice = Double.Parse(System.Text.Encoding.ASCII.GetString(floorPriceArray), System.Globalization.CultureInfo.InvariantCulture);
            CeilingPrice = Double.Parse(System.Text.Encoding.ASCII.GetString(ceilingPriceArray), System.Globalization.CultureInfo.InvariantCulture);
            // Unlike the block factor, a blank volume gets no special case and throws
            // FormatException. Fifteen digits can reach 999,999,999,999,999, which Int64 holds.
            DailyVolume = Int64.Parse(System.Text.Encoding.ASCII.GetString(dailyVolumeArray));
            TradingPeriod = System.Text.Encoding.ASCII.GetString(tradingPeriodArray).Trim();
        }

    }
}
