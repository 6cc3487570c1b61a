/*
 * Parses an incoming bid/ask layers record. The constructor hands the input to Message.GetHeader
 * and HeaderMessage, reads four fixed fields after the 26-byte header, then cuts the rest into
 * 40-byte blocks that LayersDetails turns into market maker, price and size. Text fields keep
 * their padding; a blank or non-numeric numeric field makes the constructor throw FormatException.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NIBidAskLayers
    {
        public const int messageType = 3508;

        public const int headerLen = 26;
        public const int marketDataIdentifierLen = 30;
        public const int topicIDLen = 10;
        public const int numberOfLayersLen = 2;
        public const int priceTypeLen = 1;

        public const int headerPos = 0;
        public const int marketDataIdentifierPos = 26;
        public const int topicIDPos = 56;
        public const int numberOfLayersPos = 66;
        public const int priceTypePos = 68;
        public const int layersDetailsPos = 69;

        public string MarketDataIdentifier
        {
            get;
            set;
        }

        public string TopicID
        {
            get;
            set;
        }

        public int NumberOfLayers
        {
            get;
            set;
        }

        public char PriceType
        {
            get;
            set;
        }

        public HeaderMessage header;
        public List<LayersDetails> layersDetails;

        public NIBidAskLayers(byte[] input)
        {
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] marketDataIdentifierBytes = new byte[marketDataIdentifierLen];
            byte[] topicIdBytes = new byte[topicIDLen];
            byte[] numberOfLayersBytes = new byte[numberOfLayersLen];
            byte[] priceTypeBytes = new byte[priceTypeLen];

            Buffer.BlockCopy(input, marketDataIdentifierPos, marketDataIdentifierBytes, 0, marketDataIdentifierLen);
            Buffer.BlockCopy(input, topicIDPos, topicIdBytes, 0, topicIDLen);
            Buffer.BlockCopy(input, numberOfLayersPos, numberOfLayersBytes, 0, numberOfLayersLen);
            Buffer.BlockCopy(input, priceTypePos, priceTypeBytes, 0, priceTypeLen);

            MarketDataIdentifier = Encoding.ASCII.GetString(marketDataIdentifierBytes);
            TopicID = Encoding.ASCII.GetString(topicIdBytes);
            // The layer count is two digits wide, so at most 99 blocks are expected.
            NumberOfLayers = Int32.Parse(Encoding.ASCII.GetString(numberOfLayersBytes));
            PriceType = Encoding.ASCII.GetString(priceTypeBytes)[0];

            layersDetails = new List<LayersDetails>();

            // Stops after NumberOfLayers blocks or when the next block would run past the input.
            // For 3 layers and a 169-byte input, blocks start at 69 and 109; the one at 149 would
            // end at 189, so only 2 layers are read. With NumberOfLayers 0 the list stays empty.
            for (int i = layersDetailsPos; i < NumberOfLayers * 40 + layersDetailsPos && i + 40 <= input.Length; i += 40)
            {
                byte[] layersDetailsBytes = new byte[40];
                Buffer.BlockCopy(input, i, layersDetailsBytes, 0, 40);
                layersDetails.Add(new LayersDetails(layersDetailsBytes));
            }
        }
    }

    public class LayersDetails
    {
        public const int totalLen = 40;
        public const int marketMakerIDLen = 10;
        public const int priceLen = 15;
        public const int sizeLen = 15;

        public const int marketMakerIDPos = 0;
        public const int pricePos = 10;
        public const int sizePos = 25;

        public string MarketMakerID
        {
            get;
            set;
        }

        public double Price
        {
            get;
            set;
        }

        public double Size
        {
            get;
            set;
        }

        /// <summary>
        /// Slots run back to back: 10 bytes of identifier at 0, 15 of price at 10 and 15 of size at
        /// 25, filling totalLen (40). The identifier keeps its padding.
        /// </summary>
        public LayersDetails(byte[] input)
        {
            byte[] marketMakerIdBytes = new byte[marketMakerIDLen];
            byte[] priceBytes = new byte[priceLen];
            byte[] sizeBytes = new byte[sizeLen];

            Buffer.BlockCopy(input, marketMakerIDPos, marketMakerIdBytes, 0, marketMakerIDLen);
            Buffer.BlockCopy(input, pricePos, priceBytes, 0, priceLen);
            Buffer.BlockCopy(input, sizePos, sizeBytes, 0, sizeLen);

            MarketMakerID = Encoding.ASCII.GetString(marketMakerIdBytes);
            // The invariant culture makes '.' the decimal point whatever the machine's locale, and
            // Double.Parse's default style accepts leading and trailing spaces in the slot.
            Price = Double.Parse(Encoding.ASCII.GetString(priceBytes), System.Globalization.CultureInfo.InvariantCulture);
            Size = Double.Parse(Encoding.ASCII.GetString(sizeBytes), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
