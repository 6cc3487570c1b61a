/*
 * Encodes one 34-byte order change: a 10-digit order number, a 9-digit quantity and a 15-character
 * limit price, each zero-filled on the left.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NIUpdateOrdersOrdersDetails
	{
		public const int totalLen = 34;
		public const int scorpionOrderNumberLen = 10;
		public const int qttyLen = 9;
		public const int limitPriceLen = 15;
		
		/// <summary>
		/// Offsets 0, 10 and 19; 19 + 15 = 34.
		/// </summary>
		public const int scorpionOrderNumberPos = 0;
		public const int qttyPos = scorpionOrderNumberPos + scorpionOrderNumberLen;
		public const int limitPricePos = qttyPos + qttyLen;
		
		public long ScorpionOrderNumber { get; set; }
		public int Qtty { get; set; }
		private string limitPrice;
		public string LimitPrice
		{
			get { return limitPrice; }
			// The text is reformatted through Scorpion.GetDoubleToStringData when set, so the
			// stored value is that method's result. A null value throws here.
			set { limitPrice = Scorpion.GetDoubleToStringData(value.ToString(),"9.5"); }
		}

		public byte[] GetBytes()
		{
			byte[] output = new byte[NIUpdateOrdersOrdersDetails.totalLen];
			byte[] scorpionOrderNumberBytes = ASCIIEncoding.ASCII.GetBytes(ScorpionOrderNumber.ToString().PadLeft(10, '0'));
			// For example, Qtty 250 becomes "000000250". LimitPrice must be set first, or GetBytes
			// throws.
			byte[] qttyBytes = ASCIIEncoding.ASCII.GetBytes(Qtty.ToString().PadLeft(9, '0'));
			byte[] limitPriceBytes = ASCIIEncoding.ASCII.GetBytes(LimitPrice.ToString().PadLeft(15, '0'));
			Buffer.BlockCopy(scorpionOrderNumberBytes, 0, output, scorpionOrderNumberPos, scorpionOrderNumberLen);
			Buffer.BlockCopy(qttyBytes, 0, output, qttyPos, qttyLen);
			Buffer.BlockCopy(limitPriceBytes, 0, output, limitPricePos, limitPriceLen);
			return output;
		}
	}
}
