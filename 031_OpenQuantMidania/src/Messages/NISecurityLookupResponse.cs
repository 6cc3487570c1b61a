/*
 * Decodes a 162-byte security lookup reply. The header's 26 bytes are copied out here and passed
 * to HeaderMessage, then eight contiguous slots from offset 26 to 161 are parsed. Only
 * OriginalMessageID and IsLastMessage become numbers; the other six stay strings with their
 * padding intact.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NISecurityLookupResponse
    {
        public const int messageType = 3501;
        /// <summary>
        /// Equals the end of the last slot (161 + 1); a shorter input makes Buffer.BlockCopy throw
        /// ArgumentException.
        /// </summary>
        public const int totalLen = 162;

        public const int headerLen = 26;
        /// <summary>
        /// The echoed message ID is 10 characters wide here, against 7 in the execution and
        /// position records.
        /// </summary>
        public const int originalMesageIDLen = 10;
        public const int mdiLen = 30;
        public const int securityTypeLen = 2;
        public const int symbolLen = 30;
        public const int securityNameLen = 50;
        public const int currencyLen = 3;
        public const int primaryExchangeLen = 10;
        public const int isLastMessageLen = 1;

        public const int headerPos = 0;
        public const int originalMesageIDPos = 26;
        public const int mdiPos = 36;
        public const int securityTypePos = 66;
        public const int symbolPos = 68;
        public const int securityNamePos = 98;
        public const int currencyPos = 148;
        public const int primaryExchangePos = 151;
        public const int isLastMessagePos = 161;

        public int OriginalMessageID
        {
            get;
            set;
        }

        public string MDI
        {
            get;
            set;
        }

        public string SecurityType
        {
            get;
            set;
        }

        public string Symbol
        {
            get;
            set;
        }

        public string SecurityName
        {
            get;
            set;
        }

        public string Currency
        {
            get;
            set;
        }

        public string PrimaryExchange
        {
            get;
            set;
        }

        public int IsLastMessage
        {
            get;
            set;
        }
        
        public HeaderMessage header;

        public NISecurityLookupResponse(byte[] input)
        {
            // Unlike the other parsers, this one copies the header directly from offset 0 rather
            // than going through Message.GetHeader.
            byte[] headerBytes = new byte[NISecurityLookupResponse.headerLen];
            byte[] originalMesageIDBytes = new byte[originalMesageIDLen];
            byte[] mdiBytes = new byte[mdiLen];
            byte[] securityTypeBytes = new byte[securityTypeLen];
            byte[] symbolBytes = new byte[symbolLen];
            byte[] securityNameBytes = new byte[securityNameLen];
            byte[] currencyBytes = new byte[currencyLen];
            byte[] primaryExchangeBytes = new byte[primaryExchangeLen];
            byte[] isLastMessageBytes = new byte[isLastMessageLen];

            Buffer.BlockCopy(input, headerPos, headerBytes, 0, NISecurityLookupResponse.headerLen);
            Buffer.BlockCopy(input, originalMesageIDPos, originalMesageIDBytes, 0, originalMesageIDLen);
            Buffer.BlockCopy(input, mdiPos, mdiBytes, 0, mdiLen);
            Buffer.BlockCopy(input, securityTypePos, securityTypeBytes, 0, securityTypeLen);
            Buffer.BlockCopy(input, symbolPos, symbolBytes, 0, symbolLen);
            Buffer.BlockCopy(input, securityNamePos, securityNameBytes, 0, securityNameLen);
            Buffer.BlockCopy(input, currencyPos, currencyBytes, 0, currencyLen);
            Buffer.BlockCopy(input, primaryExchangePos, primaryExchangeBytes, 0, primaryExchangeLen);
            Buffer.BlockCopy(input, isLastMessagePos, isLastMessageBytes, 0, isLastMessageLen);

            header = new HeaderMessage(headerBytes);

            // Parsed into an int from 10 characters, so values above 2147483647 make Int32.Parse
            // throw OverflowException, and blank text throws FormatException.
            OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(originalMesageIDBytes));
            // MDI has the same 30-character width as MarketDataIdentifier in NIBidAskLayers, and
            // both keep their padding.
            MDI = Encoding.ASCII.GetString(mdiBytes);
            SecurityType = Encoding.ASCII.GetString(securityTypeBytes);
            // Symbol, name and exchange keep any space padding, so trim them before comparing them
            // or using them as keys.
            Symbol = Encoding.ASCII.GetString(symbolBytes);
            SecurityName = Encoding.ASCII.GetString(securityNameBytes);
            Currency = Encoding.ASCII.GetString(currencyBytes);
            PrimaryExchange = Encoding.ASCII.GetString(primaryExchangeBytes);
            // A single digit parsed as an int, so only 0 to 9 can appear.
            IsLastMessage = Int32.Parse(Encoding.ASCII.GetString(isLastMessageBytes));
        }
    }
}
