/*
 * Decodes a service warning record. The header comes from Message.GetHeader and HeaderMessage, and
 * five slots follow contiguously from offset 26, ending at 35 + 50 = 85 (totalLen). The service
 * count, service code and warning code are parsed as ints; the sub-code and warning text stay
 * strings with their padding.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class ServicesCommunicationWarnings
    {
        public const int totalLen = 85;

        public const int numberOfServicesLen = 2;
        public const int serviceCodeLen = 2;
        public const int serviceSubCodeLen = 2;
        public const int warningCodeLen = 3;
        public const int warningTextLen = 50;

        /// <summary>
        /// Body offsets start at 26, right after the header, although this class declares no header
        /// length constant.
        /// </summary>
        public const int numberOfServicesPos = 26;
        public const int serviceCodePos = 28;
        public const int serviceSubCodePos = 30;
        public const int warningCodePos = 32;
        public const int warningTextPos = 35;

        public int NumberOfServices
        {
            get;
            set;
        }

        public int ServiceCode
        {
            get;
            set;
        }

        public string ServiceSubCode
        {
            get;
            set;
        }

        public int WarningCode
        {
            get;
            set;
        }

        public string WarningText
        {
            get;
            set;
        }

        public HeaderMessage header;

        public ServicesCommunicationWarnings(byte[] input)
        {
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] numberOfServicesBytes = new byte[numberOfServicesLen];
            byte[] serviceCodeBytes = new byte[serviceCodeLen];
            byte[] serviceSubCodeBytes = new byte[serviceSubCodeLen];
            byte[] warningCodeBytes = new byte[warningCodeLen];
            byte[] warningTextBytes = new byte[warningTextLen];

            Buffer.BlockCopy(input, numberOfServicesPos, numberOfServicesBytes, 0, numberOfServicesLen);
            Buffer.BlockCopy(input, serviceCodePos, serviceCodeBytes, 0, serviceCodeLen);
            Buffer.BlockCopy(input, serviceSubCodePos, serviceSubCodeBytes, 0, serviceSubCodeLen);
            Buffer.BlockCopy(input, warningCodePos, warningCodeBytes, 0, warningCodeLen);
            Buffer.BlockCopy(input, warningTextPos, warningTextBytes, 0, warningTextLen);

            // The service code, sub-code, warning code and text are each read once from their
            // fixed slots, whatever count NumberOfServices holds.
            NumberOfServices = Int32.Parse(Encoding.ASCII.GetString(numberOfServicesBytes));
            // A two-digit service code, so "07" gives 7.
            ServiceCode = Int32.Parse(Encoding.ASCII.GetString(serviceCodeBytes));
            // Kept as text rather than parsed, so a non-digit sub-code does not throw, unlike
            // ServiceCode.
            ServiceSubCode = Encoding.ASCII.GetString(serviceSubCodeBytes);
            WarningCode = Int32.Parse(Encoding.ASCII.GetString(warningCodeBytes));
            WarningText = Encoding.ASCII.GetString(warningTextBytes);
        }
    }
}
