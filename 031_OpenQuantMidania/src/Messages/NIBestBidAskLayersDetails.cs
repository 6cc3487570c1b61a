/*
 * Splits one 40-byte price layer into a 10-character exchange ID, then a 15-character price and a
 * 15-character size, both parsed as doubles.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Globalization;
	using System.Text;

	public class NIBestBidAskLayersDetails
	{
		public const int totalLen = 40;
		public const int exchangeIDLen = 10;
		public const int priceLen = 15;
		public const int sizeLen = 15;		

		public const int exchangeIDPos = 0;
		public const int pricePos = exchangeIDPos + exchangeIDLen;
		public const int sizePos = pricePos + priceLen;

		public string ExchangeID { get; set; }
		public double Price { get; set; }
		public double Size { get; set; }

		public NIBestBidAskLayersDetails(byte[] input)
		{
			byte[] exchangeIDBytes = new byte[10];
            byte[] priceBytes = new byte[15];
            byte[] sizeBytes = new byte[15];

            // The literal offsets 0, 10 and 25 match exchangeIDPos, pricePos and sizePos.
            // ExchangeID keeps its padding.
            Buffer.BlockCopy(input, 0, exchangeIDBytes, 0, 10);
            Buffer.BlockCopy(input, 10, priceBytes, 0, 15);
            Buffer.BlockCopy(input, NIBestBidAskLayersDetails.sizePos, sizeBytes, 0, 15);
			
            this.ExchangeID = ASCIIEncoding.ASCII.GetString(exchangeIDBytes);
            // The invariant culture makes '.' the decimal separator whatever the machine's locale.
            // Surrounding spaces are accepted, and non-numeric text throws FormatException.
            this.Price = double.Parse(ASCIIEncoding.ASCII.GetString(priceBytes), CultureInfo.InvariantCulture);
            this.Size = double.Parse(ASCIIEncoding.ASCII.GetString(sizeBytes), CultureInfo.InvariantCulture);
		}
	}
}
