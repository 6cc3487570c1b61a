/*
 * Builds the fixed-width ASCII login record. Settable properties hold the field values, the
 * constructor fills defaults for all of them but User, Password and APIVersion, and GetBytes
 * renders each value as padded text and copies it into its slot. The Pos constants run back to
 * back, each equal to the previous Pos plus its Len, from 0 to 91, so the slots tile the 92 bytes
 * with no gap. User, Password and APIVersion must be set before GetBytes, or it throws on the null
 * value.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Builds the login request. Fields are packed at fixed offsets into a 92-byte buffer.
    /// </summary>
    public class InitMessage
    {
        public const int totalLen = 92;
        
        public const int messageTypeLen = 4;
        public const int messageIDLen = 7;
        public const int userLen = 30;
        public const int passwordLen = 30;
        public const int systemCodeLen = 4;
        public const int connectionMethodLen = 1;
        public const int commStatusIntervalLen = 3;
        public const int apiVersionLen = 7;
        public const int sendPositionUpdatesLen = 1;
        public const int positionRecordTypeLen = 1;
        public const int sendTradeUpdatesLen = 1;
        public const int ordersDataFeedCheckActiveLen = 1;
        public const int taseMarketDataSendingMethodLen = 1;
        public const int sendTaseTimeStampRecordLen = 1;

        public const int messageTypePos = 0;
        public const int messageIDPos = 4;
        public const int userPos = 11;
        public const int passwordPos = 41;
        public const int systemCodePos = 71;
        public const int connectionMethodPos = 75;
        public const int commStatusIntervalPos = 76;
        public const int apiVersionPos = 79;
        public const int sendPositionUpdatesPos = 86;
        public const int positionRecordTypePos = 87;
        public const int sendTradeUpdatesPos = 88;
        public const int ordersDataFeedCheckActivePos = 89;
        public const int taseMarketDataSendingMethodPos = 90;
        public const int sendTaseTimeStampRecordPos = 91;

        /// <summary>
        /// Backing field for APIVersion, held already in its 7-character wire form; it stays null
        /// until the setter runs.
        /// </summary>
        private string apiVersion;
        
        public int MessageType
        {
            get;
            set;
        }

        public int MessageID
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public int SystemCode
        {
            get;
            set;
        }

        public char ConnectionMethod
        {
            get;
            set;
        }

        public int CommStatusInterval
        {
            get;
            set;
        }

        public string APIVersion
        {
            // Precondition: the value must contain a dot, or versions[1] throws
            // IndexOutOfRangeException. Major is right-aligned in 3 spaces and minor left-aligned
            // in 3, so "1.2" becomes "  1.2  ", exactly apiVersionLen (7) characters. Parts longer
            // than 3 characters are not cut, and GetBytes then copies only the first 7.
            set
            {
                string[] versions = value.Split('.');
                string majorVersion = versions[0].PadLeft(3, ' ');
                string minorVersion = versions[1].PadRight(3, ' ');

                apiVersion = majorVersion + '.' + minorVersion;
            }

            get
            {
                return apiVersion;
            }
        }

        public int SendPositionUpdates
        {
            get;
            set;
        }

        public int PositionRecordType
        {
            get;
            set;
        }

        public int SendTradeUpdates
        {
            get;
            set;
        }

        public int OrdersDataFeedCheckActive
        {
            get;
            set;
        }

        public int TASEMarketDataSendingMethod
        {
            get;
            set;
        }

        public int SendTASETimeStampRecord
        {
            get;
            set;
        }

        /// <summary>
        /// With these defaults the numeric slots render as "0001" for MessageType, "0000001" for
        /// MessageID, "0001" for SystemCode, "000" for CommStatusInterval and one digit for each
        /// flag.
        /// </summary>
        public InitMessage()
        {
            MessageType = 1;
            MessageID = 1;
            SystemCode = 1;
            ConnectionMethod = 'S';
            CommStatusInterval = 0;
            SendPositionUpdates = 1;
            PositionRecordType = 1;
            SendTradeUpdates = 1;
            OrdersDataFeedCheckActive = 1;
            TASEMarketDataSendingMethod = 0;
            SendTASETimeStampRecord = 1;
        }

        /// <summary>
        /// Numbers are left-padded with '0' and text with ' ' to the slot width, then exactly Len
        /// bytes are copied. PadLeft never shortens, so an overlong value keeps only its leftmost
        /// characters: MessageID 12345678 renders "12345678" and only "1234567" is written.
        /// Encoding.ASCII turns each non-ASCII character into '?', keeping one byte per character.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] allBytes = new byte[totalLen];
            byte[] messageTypeBytes = Encoding.ASCII.GetBytes(MessageType.ToString().PadLeft(4, '0'));
            byte[] messageIDBytes = Encoding.ASCII.GetBytes(MessageID.ToString().PadLeft(7, '0'));
            // User and password are right-aligned behind leading spaces: "abc" becomes 27 spaces
            // followed by "abc".
            byte[] userBytes = Encoding.ASCII.GetBytes(User.PadLeft(30, ' '));
            byte[] passwordBytes = Encoding.ASCII.GetBytes(Password.PadLeft(30, ' '));
            byte[] systemCodeBytes = Encoding.ASCII.GetBytes(SystemCode.ToString().PadLeft(4, '0'));
            byte[] connectionMethodBytes = Encoding.ASCII.GetBytes(ConnectionMethod.ToString().PadLeft(1, ' '));
            byte[] commStatusIntervalBytes = Encoding.ASCII.GetBytes(CommStatusInterval.ToString().PadLeft(3, '0'));
            // No padding here, because the APIVersion setter already made the string 7 characters
            // long when each part has at most 3 characters.
            byte[] apiVersionBytes = Encoding.ASCII.GetBytes(APIVersion);
            // Single-digit flags: PadLeft(1, '0') only changes an empty string, so a value of 10
            // renders "10" and only its '1' is copied.
            byte[] sendPositionUpdatesBytes = Encoding.ASCII.GetBytes(SendPositionUpdates.ToString().PadLeft(1, '0'));
            byte[] positionRecordTypeBytes = Encoding.ASCII.GetBytes(PositionRecordType.ToString().PadLeft(1, '0'));
            byte[] sendTradeUpdatesBytes = Encoding.ASCII.GetBytes(SendTradeUpdates.ToString().PadLeft(1, '0'));
            byte[] ordersDataFeedCheckActiveBytes = Encoding.ASCII.GetBytes(OrdersDataFeedCheckActive.ToString().PadLeft(1, '0'));
            byte[] taseMarketDataSendingMethodBytes = Encoding.ASCII.GetBytes(TASEMarketDataSendingMethod.ToString().PadLeft(1, '0'));
            byte[] sendTaseTimeStampRecordBytes = Encoding.ASCII.GetBytes(SendTASETimeStampRecord.ToString().PadLeft(1, '0'));

            Buffer.BlockCopy(messageTypeBytes, 0, allBytes, 0, messageTypeLen);
            // The destination offset is messageTypeLen, which equals messageIDPos (4); the two
            // must stay equal if either one changes.
            Buffer.BlockCopy(messageIDBytes, 0, allBytes, messageTypeLen, messageIDLen);
            Buffer.BlockCopy(userBytes, 0, allBytes, userPos, userLen);
            Buffer.BlockCopy(passwordBytes, 0, allBytes, passwordPos, passwordLen);
            Buffer.BlockCopy(systemCodeBytes, 0, allBytes, systemCodePos, systemCodeLen);
            Buffer.BlockCopy(connectionMethodBytes, 0, allBytes, connectionMethodPos, connectionMethodLen);
            Buffer.BlockCopy(commStatusIntervalBytes, 0, allBytes, commStatusIntervalPos, commStatusIntervalLen);
            Buffer.BlockCopy(apiVersionBytes, 0, allBytes, apiVersionPos, apiVersionLen);
            Buffer.BlockCopy(sendPositionUpdatesBytes, 0, allBytes, sendPositionUpdatesPos, sendPositionUpdatesLen);
            Buffer.BlockCopy(positionRecordTypeBytes, 0, allBytes, positionRecordTypePos, positionRecordTypeLen);
            Buffer.BlockCopy(sendTradeUpdatesBytes, 0, allBytes, sendTradeUpdatesPos, sendTradeUpdatesLen);
            Buffer.BlockCopy(ordersDataFeedCheckActiveBytes, 0, allBytes, ordersDataFeedCheckActivePos, ordersDataFeedCheckActiveLen);
            Buffer.BlockCopy(taseMarketDataSendingMethodBytes, 0, allBytes, taseMarketDataSendingMethodPos, taseMarketDataSendingMethodLen);
            // The last field written ends at 91 + 1 = 92, which is totalLen, so the buffer is full
            // at this point.
            Buffer.BlockCopy(sendTaseTimeStampRecordBytes, 0, allBytes, sendTaseTimeStampRecordPos, sendTaseTimeStampRecordLen);

            return allBytes;
        }
    }
}
