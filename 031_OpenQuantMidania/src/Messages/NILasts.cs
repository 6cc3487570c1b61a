/*
 * Decodes a 129-byte last-trade update. The header is split off through Message.GetHeader and
 * wrapped in HeaderMessage. Seven fixed-width fields are then copied out at literal offsets and
 * decoded as ASCII. The text fields keep their padding, and the three numeric fields go through
 * Double.Parse.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace OpenQuant.Midania.Messages
{
    public class NILasts
    {
        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 messageType = 3509; // NILasts_MessageType
        public const Int32 totalLen = 129;
        public const Int32 marketDataIdentifierLen = 30;
        public const Int32 topicIDLen = 10;
        public const Int32 timeLen = 6;
        public const Int32 priceLen = 15;
        public const Int32 sizeLen = 15;
        public const Int32 dailyVolumeLen = 17;
        public const Int32 tradeIndicatorLen = 10;

        /// <summary>
        /// Offsets chain field to field: identifier 26–55, topic ID 56–65, time 66–71, price 72–86,
        /// size 87–101, trade indicator 102–111 and daily volume 112–128, ending exactly at
        /// totalLen. In the bytes the trade indicator comes before the daily volume, although the
        /// properties list them the other way round.
        /// </summary>
        public const Int32 marketDataIdentifierPos = 26;
        public const Int32 topicIDPos = 56;
        public const Int32 timePos = 66;
        public const Int32 pricePos = 72;
        public const Int32 sizePos = 87;
        public const Int32 tradeIndicatorPos = 102;
        public const Int32 dailyVolumePos = 112;

        public HeaderMessage header;

        public string MarketDataIdentifier { get; set; }
        public string TopicID { get; set; }
        public string Time { get; set; }
        public Double Price { get; set; }
        public Double Size { get; set; }
        public string TradeIndicator { get; set; }
        public Double DailyVolume { get; set; }

        /// <summary>
        /// The input must reach byte 128, or BlockCopy throws ArgumentException.
        /// </summary>
        public NILasts(byte[] input)
        {

            // get only the header part
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            //length of all fields in byte[]
            byte[] mktDataIdArray = new byte[marketDataIdentifierLen];
            byte[] topicIDArray = new byte[topicIDLen];
            byte[] timeArray = new byte[timeLen];
            byte[] priceArray = new byte[priceLen];
            byte[] sizeArray = new byte[sizeLen];
            byte[] tradeIndicatorArray = new byte[10];
            byte[] dailyVolumeArray = new byte[dailyVolumeLen];

            //copy information from input to proper byte[]
            System.Buffer.BlockCopy(input, marketDataIdentifierPos, mktDataIdArray, 0,
                marketDataIdentifierLen);

            System.Buffer.BlockCopy(input, topicIDPos, topicIDArray, 0, 10);
            System.Buffer.BlockCopy(input, timePos, timeArray, 0, timeLen);
            System.Buffer.BlockCopy(input, pricePos, priceArray, 0, priceLen);
            System.Buffer.BlockCopy(input, sizePos, sizeArray, 0, sizeLen);
            System.Buffer.BlockCopy(input, tradeIndicatorPos, tradeIndicatorArray, 0, 10);
            System.Buffer.BlockCopy(input, dailyVolumePos, dailyVolumeArray, 0, dailyVolumeLen);

            //update fields
            MarketDataIdentifier = System.Text.Encoding.ASCII.GetString(mktDataIdArray);
            TopicID = System.Text.Encoding.ASCII.GetString(topicIDArray);
            Time = System.Text.Encoding.ASCII.GetString(timeArray);
            // InvariantCulture fixes '.' as the decimal point whatever the machine's locale, so
            // "000000012345.50" gives 12345.5. Surrounding spaces are accepted, but a blank field
            // throws FormatException.
            Price = Double.Parse(System.Text.Encoding.ASCII.GetString(priceArray), CultureInfo.InvariantCulture);
            Size = Double.Parse(System.Text.Encoding.ASCII.GetString(sizeArray), CultureInfo.InvariantCulture);
            TradeIndicator = System.Text.Encoding.ASCII.GetString(tradeIndicatorArray);
            DailyVolume = Double.Parse(System.Text.Encoding.ASCII.GetString(dailyVolumeArray), CultureInfo.InvariantCulture);

        }
    }
}
