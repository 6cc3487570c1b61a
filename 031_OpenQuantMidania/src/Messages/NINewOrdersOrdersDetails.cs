/*
 * Serializes one new-order record into a fixed 146-byte ASCII block. Callers set the properties,
 * and GetBytes then renders each field to its exact width and copies it to its fixed offset.
 * Numbers are zero-padded on the left, while text and single characters are space-padded on the
 * left. LimitPrice is different: its setter stores the string returned by
 * Scorpion.GetDoubleToStringData, and GetBytes pads that string with zeros. Each string property
 * must be set before GetBytes, because padding a null string throws NullReferenceException.
 */
using System;
using System.Text;


namespace OpenQuant.Midania.Messages
{
    public class NINewOrdersOrdersDetails
    {
        /// <summary>
        /// 146 = exchangeDestinationPos 141 + exchangeDestinationLen 5. The positions are
        /// contiguous, each the previous position plus its length.
        /// </summary>
        public const int totalLen = 146;
        public const int clientOrderNumberLen = 10;
        public const int niSecurityIdentifierLen = 30;
        public const int includeExtraIdentifiersLen = 1;
        public const int isinLen = 30;
        public const int currencyLen = 3;
        public const int bankLen = 3;
        public const int branchLen = 4;
        public const int accountLen = 9;
        public const int buySellLen = 1;
        public const int quantityLen = 9;        
        public const int limitTypeLen = 3;
        public const int limitPriceLen = 15;
        public const int dmaExchangeLen = 20;
        public const int executionInstructionsLen = 3;        
        public const int exchangeDestinationLen = 5;
                
        public const int clientOrderNumberPos = 0;
        public const int niSecurityIdentifierPos = 10;        
        public const int includeExtraIdentifiersPos = 40;
        public const int isinPos = 41;
        public const int currencyPos = 71;
        public const int bankPos = 74;
        public const int branchPos = 77;
        public const int accountPos = 81;
        public const int buySellPos = 90;
        public const int quantityPos = 91;        
        public const int limitTypePos = 100;
        public const int limitPricePos = 103;
        public const int dmaExchangePos = 118;
        public const int executionInstructionsPos = 138;
        public const int exchangeDestinationPos  = 141;

        public int ClientOrderNumber { get; set; }
        public string NISecurityIdentifier { get; set; }
        public char IncludeExtraIdentifiers { get; set; }
        public string ISIN { get; set; }
        public string Currency { get; set; }
        public int Bank { get; set; }
        public int Branch { get; set; }
        public int Account { get; set; }
        public char BuySell { get; set; }
        public int Quantity { get; set; }        
        public string LimitType { get; set; }

        /// <summary>
        /// The backing field holds the already formatted text, so GetBytes reads the converted
        /// value and not the raw input.
        /// </summary>
        private string limitPrice;

        public string LimitPrice 
        { 
            get 
            { 
                return limitPrice; 
            } 
            set 
            { 
                // The helper receives the format argument "9.5", and its result is stored.
                // Assigning null throws NullReferenceException when ToString is called on it.
                limitPrice = Scorpion.GetDoubleToStringData(value.ToString(), "9.5");
            }        
        }
        
        public string DMAExchange { get; set; }
        public string ExecutionInstructions { get; set; }        
        public string ExchangeDestination { get; set; }

        public NINewOrdersOrdersDetails()
        {
        }

        /// <summary>
        /// This method gets a NINewOrdersOrdersDetails object and
        /// returns the serialized information.
        /// </summary>        
        public byte[] GetBytes()
        {
            // The buffer starts zero-filled, and the fifteen copies below fill every byte from 0
            // to 145.
            byte[] inputBuffer = new byte[totalLen];

            // For example, ClientOrderNumber 57 becomes "0000000057". PadLeft never shortens text,
            // so a value wider than its field yields more bytes than the slot, and only the
            // leading bytes are copied.
            byte[] assignClientOrderNumber = Encoding.ASCII.GetBytes((this.ClientOrderNumber.ToString()).PadLeft(clientOrderNumberLen, '0'));
            // Text is right-aligned with leading spaces, e.g. a 12-character identifier gets 18
            // spaces in front to fill 30 bytes.
            byte[] SecNameOrIsinIndicated = Encoding.ASCII.GetBytes(this.NISecurityIdentifier.PadLeft(niSecurityIdentifierLen,' '));
            // A char's text is always one character, so this padding to width 1 changes nothing.
            byte[] assignIncludeExtraIdentifiers = Encoding.ASCII.GetBytes(this.IncludeExtraIdentifiers.ToString().PadLeft(includeExtraIdentifiersLen, ' '));
            byte[] assignISIN = Encoding.ASCII.GetBytes(this.ISIN.PadLeft(isinLen, ' '));
            byte[] assignCurrency = Encoding.ASCII.GetBytes(this.Currency.PadLeft(currencyLen, ' '));
            byte[] assignBank = Encoding.ASCII.GetBytes((this.Bank.ToString()).PadLeft(bankLen, '0'));
            byte[] assignBranch = Encoding.ASCII.GetBytes((this.Branch.ToString()).PadLeft(branchLen, '0'));            
            byte[] assignAccount = Encoding.ASCII.GetBytes((this.Account.ToString()).PadLeft(accountLen, '0'));
            byte[] assignBuySell = Encoding.ASCII.GetBytes(this.BuySell.ToString().PadLeft(buySellLen, ' '));
            byte[] assignQuantity = Encoding.ASCII.GetBytes((this.Quantity.ToString()).PadLeft(quantityLen, '0'));
            byte[] assignLimitType = Encoding.ASCII.GetBytes(this.LimitType.PadLeft(limitTypeLen, ' '));
            // LimitPrice is zero-padded instead of space-padded, so whatever the helper returned
            // is filled with leading '0' characters up to 15 bytes.
            byte[] assignLimitPrice = Encoding.ASCII.GetBytes(this.LimitPrice.PadLeft(limitPriceLen, '0'));
            byte[] assignDMAExchange = Encoding.ASCII.GetBytes(this.DMAExchange.PadLeft(dmaExchangeLen, ' '));
            byte[] assignExecutionInstructions = Encoding.ASCII.GetBytes(this.ExecutionInstructions.PadLeft(executionInstructionsLen, ' '));
            byte[] assignExchangeDestination = Encoding.ASCII.GetBytes(this.ExchangeDestination.PadLeft(exchangeDestinationLen, ' '));
     

            // Each copy targets its own non-overlapping range, so the order of the copies does not
            // affect the result.
            Buffer.BlockCopy(assignClientOrderNumber, 0, inputBuffer, clientOrderNumberPos, clientOrderNumberLen);
            Buffer.BlockCopy(SecNameOrIsinIndicated, 0, inputBuffer, niSecurityIdentifierPos, niSecurityIdentifierLen);
            Buffer.BlockCopy(assignIncludeExtraIdentifiers, 0, inputBuffer, includeExtraIdentifiersPos, includeExtraIdentifiersLen);
            Buffer.BlockCopy(assignISIN, 0, inputBuffer, isinPos, isinLen);
            Buffer.BlockCopy(assignCurrency, 0, inputBuffer, currencyPos, currencyLen);
            Buffer.BlockCopy(assignBank, 0, inputBuffer, bankPos, bankLen);
            Buffer.BlockCopy(assignBranch, 0, inputBuffer, branchPos, branchLen);
            Buffer.BlockCopy(assignAccount, 0, inputBuffer, accountPos, accountLen);
            Buffer.BlockCopy(assignBuySell, 0, inputBuffer, buySellPos, buySellLen);
            Buffer.BlockCopy(assignQuantity, 0, inputBuffer, quantityPos, quantityLen);
            Buffer.BlockCopy(assignLimitType, 0, inputBuffer, limitTypePos, limitTypeLen);
            Buffer.BlockCopy(assignLimitPrice, 0, inputBuffer, limitPricePos, limitPriceLen);           
            Buffer.BlockCopy(assignDMAExchange, 0, inputBuffer, dmaExchangePos, dmaExchangeLen);            
            Buffer.BlockCopy(assignExecutionInstructions, 0, inputBuffer, executionInstructionsPos, executionInstructionsLen);
            Buffer.BlockCopy(assignExchangeDestination, 0, inputBuffer, exchangeDestinationPos, exchangeDestinationLen);

            return inputBuffer;
        }        
    }
}
