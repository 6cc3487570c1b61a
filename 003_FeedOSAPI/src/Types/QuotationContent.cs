/*
 * Bit masks for quotation update content. Each Bit_ constant is 1 shifted left by the matching
 * QuotationUpdateContent value, so Ask = 2 gives 0x04. Masks combine with OR and are tested with
 * AND.
 */
using System;

namespace FeedOSAPI.Types
{
    public class QuotationContent
    {
        /// <summary>
        /// All 32 bits are set, including bits above 0x1000 that no Bit_ constant names.
        /// </summary>
        public const UInt32 Mask_EVERYTHING	= 0xffffffff;

		// See enum QuotationUpdateContent
		public const UInt32 Bit_TradingStatus			= 0x01;
		public const UInt32 Bit_Bid						= 0x02;
		public const UInt32 Bit_Ask						= 0x04;
		public const UInt32 Bit_LastPrice				= 0x08;
		public const UInt32 Bit_LastTradeQty			= 0x10;
		public const UInt32 Bit_Open					= 0x20;  // today only
		public const UInt32 Bit_Close					= 0x40;  // today only
		public const UInt32 Bit_High					= 0x80;  // today only
		public const UInt32 Bit_Low						= 0x100; // today only
		public const UInt32 Bit_OCHL_daily				= 0x200;
		public const UInt32 Bit_OtherValues				= 0x400;
		public const UInt32 Bit_OpeningNextCalendarDay	= 0x800;
		public const UInt32 Bit_Context					= 0x1000;

		// other useful bit mask:
		public const UInt32 Bit_BidOrAsk				= (Bit_Bid | Bit_Ask);

        private QuotationContent()
        {
        }
        private QuotationContent(QuotationContent quotationContent)
        {
        }
    }
}
