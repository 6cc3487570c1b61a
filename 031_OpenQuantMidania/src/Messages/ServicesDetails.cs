/*
 * Decodes one 5-byte service-status record, a slice supplied by ServicesCommunicationStatus. It
 * yields a numeric service code, a raw two-character sub-code and a one-digit status.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class ServicesDetails
    {
        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 totalLen = 5;
        /// <summary>
        /// The layout is code at bytes 0–1, sub-code at 2–3 and status at 4, adding up to totalLen.
        /// </summary>
        public const Int32 serviceCodeLen = 2;
        public const Int32 serviceSubCodeLen = 2;
        public const Int32 statusLen = 1;
        public const Int32 serviceCodePos = 0;
        public const Int32 serviceSubCodePos = serviceCodePos + serviceCodeLen; // 2        
        public const Int32 statusPos = serviceSubCodePos + serviceSubCodeLen;  // 4

        /// <summary>
        /// Data link service
        /// </summary>
        public Int32 ServiceCode { get; set; }

        /// <summary>
        /// String
        /// </summary>
        public string ServiceSubCode { get; set; }
        /// <summary>
        /// 0=Closed, 1=Open
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Needs at least 5 bytes of input, or BlockCopy throws ArgumentException.
        /// </summary>
        public ServicesDetails(byte[] input)
        {
            // create a couple helper arrays
            byte[] serviceCodeArray = new byte[2];
            byte[] serviceSubCodeArray = new byte[2];
            byte[] statusArray = new byte[1];
            
            // copy data to helper arrays
            System.Buffer.BlockCopy(input, ServicesDetails.serviceCodePos, serviceCodeArray, 0, 2);
            System.Buffer.BlockCopy(input, ServicesDetails.serviceSubCodePos, serviceSubCodeArray, 0, 2);
            System.Buffer.BlockCopy(input, ServicesDetails.statusPos, statusArray, 0, 1);

            // Code and status go through Int32.Parse, which accepts surrounding spaces but throws
            // FormatException when a field is blank. The sub-code is stored as its two raw
            // characters, spaces included, and is never parsed, so any bytes are accepted there.
            ServiceCode = Int32.Parse(System.Text.Encoding.ASCII.GetString(serviceCodeArray));
            ServiceSubCode = System.Text.Encoding.ASCII.GetString(serviceSubCodeArray);
            Status = Int32.Parse(System.Text.Encoding.ASCII.GetString(statusArray));
        }
    }

}
