/*
 * Parses a service-status message. After the header, which is split off through Message.GetHeader,
 * a two-digit ASCII count gives how many 5-byte records follow. ServicesDetails decodes each
 * record, and the results are collected in servicesDetails.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class ServicesCommunicationStatus
    {
        public HeaderMessage header;

        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 numberOfServicesLen = 2;

        public const Int32 numberOfServicesPos = Message.headerLen;
        public const Int32 servicesDetailsPos = numberOfServicesPos + numberOfServicesLen;
        /// <summary>
        /// Short. total length = 2 + NoComm x ServicesDetails.Length
        /// </summary>
        public Int32 NumberOfServices { get; set; }
       
        public List<ServicesDetails> servicesDetails;

        public ServicesCommunicationStatus(byte[] input)
        {            
            // get only the header part
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] numberOfServicesArray = new byte[2];
            
            System.Buffer.BlockCopy(input, numberOfServicesPos, numberOfServicesArray, 0, 2);
            
            // Surrounding spaces are accepted, so " 3" reads as 3, but a blank count throws
            // FormatException.
            NumberOfServices = Int32.Parse(System.Text.Encoding.ASCII.GetString(numberOfServicesArray));
            
            servicesDetails = new List<ServicesDetails>();

            // The stride of 5 equals ServicesDetails.totalLen. A count of 4 reads
            // servicesDetailsPos + 0, 5, 10 and 15, so the input must reach servicesDetailsPos +
            // 20. A count of 0 leaves the list empty.
            for (int i = servicesDetailsPos; i < ((5 * NumberOfServices) + servicesDetailsPos); i += 5)
            {
                // create a couple helper arrays
                byte[] servicesDetailsArray = new byte[5];
                System.Buffer.BlockCopy(input, i, servicesDetailsArray, 0, 5);

                ServicesDetails serviceDetail = new ServicesDetails(servicesDetailsArray);
                servicesDetails.Add(serviceDetail);
            }

        }

    }
}
