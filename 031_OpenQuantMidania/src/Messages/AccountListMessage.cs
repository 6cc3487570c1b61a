/*
 * Parses an account-list reply. The header is split off through Message.GetHeader and wrapped in
 * HeaderMessage. A two-digit ASCII count follows it, and that many 35-byte slices are each handed
 * to AccountListMessageAccountDetails and collected in accountDetails.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class AccountListMessage
    {
        public HeaderMessage header;

        /// <summary>
        /// From xml specifications
        /// </summary>        
        public const Int32 numberOfAccountsLen = 2;
        public const Int32 numberOfAccountsPos = Message.headerLen;
        public const Int32 accountDetailsPos = numberOfAccountsPos + numberOfAccountsLen;

        /// <summary>
        /// Number of Accounts in listing
        /// </summary>
        public Int32 NumberOfAccounts { get; set; }

        public List<AccountListMessageAccountDetails> accountDetails;

        public AccountListMessage(byte[] input)
        {            
            // get only the header part
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] numberOfAccountsArray = new byte[2];

            System.Buffer.BlockCopy(input, numberOfAccountsPos, numberOfAccountsArray, 0, 2);

            // Int32.Parse accepts surrounding spaces, so " 7" reads as 7, but a blank count throws
            // FormatException.
            NumberOfAccounts = Int32.Parse(System.Text.Encoding.ASCII.GetString(numberOfAccountsArray));

            accountDetails = new List<AccountListMessageAccountDetails>();

            // The stride of 35 equals AccountListMessageAccountDetails.totalLen. A count of 3
            // reads offsets +0, +35 and +70, so the input must reach accountDetailsPos + 105. A
            // count of 0 leaves the list empty.
            for (int i = accountDetailsPos; i < ((35 * NumberOfAccounts) + accountDetailsPos); i += 35)
            {
                byte[] accountDetailsArray = new byte[35];
                System.Buffer.BlockCopy(input, i, accountDetailsArray, 0, 35);

                AccountListMessageAccountDetails accDetail = new AccountListMessageAccountDetails(accountDetailsArray);
                accountDetails.Add(accDetail);
            }
        }

    }
}
