using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Outgoing futures-chain request: 26 header bytes, a 30-byte underlying MDI and a 6-byte
    /// expiration month, 62 bytes in total.
    /// </summary>
    public class NIFutureChainRequest
    {
        public HeaderMessage header;

        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 messageType = 3003; // NIFutureChainRequest_MessageType
        public const Int32 totalLen = 62;
        public const Int32 headerLen = Message.headerLen;
        public const Int32 underlyingMDILen = 30;
        public const Int32 expirationMonthLen = 6;

        public const Int32 headerPos = 0;
        public const Int32 underlyingMDIPos = headerLen;
        public const Int32 expirationMonthPos = underlyingMDIPos + underlyingMDILen;

        /// <summary>
        /// String, underlying MDI for which chain should be generated
        /// </summary>
        public string UnderlyingMDI { get; set; }
        /// <summary>
        /// String, yyyyMM format, if not populated will return next month's date. 
        /// E.g. If today is October 1, 2008, and this value is not populated, then call
        /// will default to November 2008 in response.
        /// </summary>
        public string ExpirationMonth { get; set; }

        /// <summary>
        /// UnderlyingMDI and ExpirationMonth must be set, even to empty strings, before GetBytes is
        /// called, or it throws on null.
        /// </summary>
        public NIFutureChainRequest()
        {

            // header part
            header = new HeaderMessage();
            header.MessageType = NIFutureChainRequest.messageType;
        }

        public byte[] GetBytes()
        {

            // The length is fixed, so every field is written at its constant offset: 0, 26 and 56.
            byte[] result = new byte[NIFutureChainRequest.totalLen];

            // fill in the header part
            byte[] helpHeaderString = this.header.GetBytes();
            // The MDI is right-aligned with leading spaces. It is not left-aligned the way
            // MarketDataObjects is.
            byte[] helpOriginalMessageIDString = System.Text.Encoding.ASCII.GetBytes(this.UnderlyingMDI.ToString().PadLeft(NIFutureChainRequest.underlyingMDILen, ' '));
            // An empty month is sent as six spaces. The field comment above describes what the
            // reply then defaults to.
            byte[] helpMktString = System.Text.Encoding.ASCII.GetBytes(this.ExpirationMonth.ToString().PadLeft(6, ' '));
           
            System.Buffer.BlockCopy(helpHeaderString, 0, result, NIFutureChainRequest.headerPos, NIFutureChainRequest.headerLen);
            System.Buffer.BlockCopy(helpOriginalMessageIDString, 0, result, NIFutureChainRequest.underlyingMDIPos, NIFutureChainRequest.underlyingMDILen);
            System.Buffer.BlockCopy(helpMktString, 0, result, NIFutureChainRequest.expirationMonthPos, NIFutureChainRequest.expirationMonthLen);

            return result;
        }

    }
}
