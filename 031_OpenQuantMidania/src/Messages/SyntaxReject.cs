/*
 * Parses a syntax rejection into a reason code, a description and the echoed remainder of the
 * message. After the 26-byte header come a 4-digit reason code at 26 and a 30-byte description at
 * 30. Every byte from 60 to the end is kept as the original message text, so its length comes from
 * the input length and not from a constant.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class SyntaxReject
    {
        public const int rejectionReasonLen = 4;
        public const int rejectionDescLen = 30;

        public const int rejectionReasonPos = 26;
        public const int rejectionDescPos = 30;
        public const int originalMessagePos = 60;

        public HeaderMessage header;

        public int RejectionReason { get; set; }
        public String RejectionDesc { get; set; }
        public String OriginalMessage { get; set; }

        public SyntaxReject(Byte[] input)
        {      
            // The remainder length is the input length minus 60, e.g. 100 bytes leave 40. An input
            // shorter than 60 bytes gives a negative size, and creating the array then throws
            // OverflowException.
            Int32 messageLength = input.Length - rejectionReasonPos - rejectionReasonLen - rejectionDescLen;

            Byte[] bHeader = Message.GetHeader(input);
            this.header = new HeaderMessage(bHeader);

            Byte[] reason = new Byte[rejectionReasonLen];
            Buffer.BlockCopy(input, rejectionReasonPos, reason, 0, rejectionReasonLen);
            Byte[] desc = new Byte[rejectionDescLen];
            Buffer.BlockCopy(input, 30, desc, 0, rejectionDescLen);
            Byte[] originalMessage = new Byte[messageLength];
            Buffer.BlockCopy(input, originalMessagePos, originalMessage, 0, messageLength);            

            // Int32.Parse throws FormatException on a non-numeric reason field.
            this.RejectionReason = Int32.Parse(Encoding.ASCII.GetString(reason));
            // The description and the echoed message are kept untrimmed, padding included.
            this.RejectionDesc = Encoding.ASCII.GetString(desc);
            this.OriginalMessage = Encoding.ASCII.GetString(originalMessage);
        }        
    }
}
