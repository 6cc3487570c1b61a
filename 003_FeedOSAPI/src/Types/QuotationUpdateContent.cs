/*
 * Numbers the kinds of content a quotation update can carry, 0 to 12, with 13 to 15 reserved. Each
 * value is the bit position of the matching QuotationContent Bit_ constant, so Low = 8 pairs with
 * 0x100, which is 1 << 8.
 */
namespace FeedOSAPI.Types
{
	public enum QuotationUpdateContent : int
	{
		QuotationUpdateContent_TradingStatus               = 0,
		QuotationUpdateContent_Bid                         = 1,
		QuotationUpdateContent_Ask                         = 2,
		QuotationUpdateContent_LastPrice                   = 3,
		QuotationUpdateContent_LastTradeQty                = 4,
		QuotationUpdateContent_Open                        = 5,
		QuotationUpdateContent_Close                       = 6,
		QuotationUpdateContent_High                        = 7,
		QuotationUpdateContent_Low                         = 8,
		QuotationUpdateContent_OCHL_daily                  = 9,
		QuotationUpdateContent_OtherValues                 = 10,
		QuotationUpdateContent_OpeningNextCalendarDay      = 11,
		QuotationUpdateContent_Context                     = 12,
		/// <summary>
		/// No Bit_ constant exists for positions 13 to 15.
		/// </summary>
		QuotationUpdateContent_reserved_13                 = 13,
		QuotationUpdateContent_reserved_14                 = 14,
		QuotationUpdateContent_reserved_15                 = 15,
	};
};
