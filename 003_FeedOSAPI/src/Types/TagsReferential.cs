/*
 * Names the numeric tags for referential data as UInt32 constants in a class that cannot be
 * instantiated. Numbers fall into ranges. Values up to 1396 come first, and 9400 to 9403 carry the
 * Internal prefix. 9500 to 9524 hold codes and identifiers from other systems, 9600, 9700 and 9800
 * carry leg data, and 11000 upward is split into blocks, each with its own name prefix. Being
 * const, each value is built into any code that reads it, so changing a number means rebuilding
 * those callers.
 */
using System;

using FeedOSAPI;

namespace FeedOSAPI.Types
{
    public class TagsReferential
    {
        /// <summary>
        /// Numbering is sparse: a gap between two tags, such as 16 to 54, defines nothing.
        /// </summary>
        public const UInt32 TAG_Account = 1;
        
        public const UInt32 TAG_PriceCurrency = 15;
        public const UInt32 TAG_Symbol = 55;
        
        public const UInt32 TAG_ExDestination = 100;
        public const UInt32 TAG_Issuer = 106;
        public const UInt32 TAG_Description = 107;
        public const UInt32 TAG_SecurityType = 167;
        public const UInt32 TAG_StrikePrice = 202;
        public const UInt32 TAG_OptAttributeVersion = 206;
        public const UInt32 TAG_FOSMarketId = 207;
        
        public const UInt32 TAG_CouponRate = 223;
        public const UInt32 TAG_CouponPaymentDate = 224;
        public const UInt32 TAG_IssueDate = 225;
        public const UInt32 TAG_Factor = 228;
        public const UInt32 TAG_ContractMultiplier = 231;
        public const UInt32 TAG_CreditRating = 255;
        
        public const UInt32 TAG_FinancialStatus = 291;
        
        public const UInt32 TAG_PriceType = 423;
        public const UInt32 TAG_Product = 460;
        public const UInt32 TAG_CFICode = 461;
        public const UInt32 TAG_CountryOfIssue = 470;
        
        /// <summary>
        /// This tag is distinct from the per-leg tags at 9600 and upward.
        /// </summary>
        public const UInt32 TAG_NbLegs = 555;
        public const UInt32 TAG_RoundLot = 561;
        public const UInt32 TAG_MinTradeVol = 562;
        
        public const UInt32 TAG_SecuritySubType = 762;
        
        public const UInt32 TAG_DatedDate = 873;
        
        public const UInt32 TAG_StrikeCurrency = 947;
        
        public const UInt32 TAG_MarketSegmentID = 1300;
        public const UInt32 TAG_MarketSegmentDesc = 1396;
        
        /// <summary>
        /// The Internal prefix sets these four numbers apart from the instrument attributes around
        /// them.
        /// </summary>
        public const UInt32 TAG_InternalCreationDate = 9400;
        public const UInt32 TAG_InternalModificationDate = 9401;
        public const UInt32 TAG_InternalHideFromLookup = 9402;
        public const UInt32 TAG_InternalSourceId = 9403;
        
        public const UInt32 TAG_LocalCodeStr = 9500;
        public const UInt32 TAG_ForeignFOSMarketId = 9501;
        public const UInt32 TAG_ForeignMarketId = 9502;
        public const UInt32 TAG_ISIN = 9503;
        public const UInt32 TAG_CUSIP = 9504;
        public const UInt32 TAG_SEDOL = 9505;
        /// <summary>
        /// This static price increment and the dynamic table id at 9522 are separate tags with
        /// separate numbers.
        /// </summary>
        public const UInt32 TAG_PriceIncrement_static = 9506;
        public const UInt32 TAG_PriceDisplayPrecision = 9507;
        public const UInt32 TAG_ReutersInstrumentCode = 9508;
        public const UInt32 TAG_UnderlyingFOSMarketId = 9509;
        public const UInt32 TAG_UnderlyingLocalCodeStr = 9510;
        public const UInt32 TAG_UnderlyingFOSInstrumentCode = 9511;
        /// <summary>
        /// A maturity date is split across three tags, year, month and day, at 9512 to 9514.
        /// </summary>
        public const UInt32 TAG_MaturityYear = 9512;
        public const UInt32 TAG_MaturityMonth = 9513;
        public const UInt32 TAG_MaturityDay = 9514;
        public const UInt32 TAG_ICB_IndustryCode = 9515;
        public const UInt32 TAG_ICB_SupersectorCode = 9516;
        public const UInt32 TAG_ICB_SectorCode = 9517;
        public const UInt32 TAG_ICB_SubsectorCode = 9518;
        public const UInt32 TAG_BloombergTicker = 9519;
        public const UInt32 TAG_WertpapierKennNummer = 9520;
        public const UInt32 TAG_Telekurs_Valor = 9521;
        public const UInt32 TAG_PriceIncrement_dynamic_TableId = 9522;
        public const UInt32 TAG_PrimaryReutersInstrumentCode = 9523;
        public const UInt32 TAG_PrimaryBloombergTicker = 9524;
        
        /// <summary>
        /// The three leg tags are spaced 100 apart, leaving 99 undefined numbers after each one.
        /// </summary>
        public const UInt32 TAG_LegFOSInstrumentCode = 9600;
        public const UInt32 TAG_LegRatioQty = 9700;
        public const UInt32 TAG_LegFIXSide = 9800;
        
        /// <summary>
        /// From here on, each prefix owns a block that starts on a multiple of 50, running 11000,
        /// 11050, 11100, 11200, 11250, 11300, 11350, 11400 and 11500.
        /// </summary>
        public const UInt32 TAG_MARKET_LSE_NormalMarketSize = 11000;
        public const UInt32 TAG_MARKET_LSE_SectorCode = 11001;
        public const UInt32 TAG_MARKET_LSE_SegmentCode = 11002;
        
        public const UInt32 TAG_MARKET_EURONEXT_InstrumentGroupCode = 11050;
        public const UInt32 TAG_MARKET_EURONEXT_TypeOfUnitOfExpressionForInstrumentPrice = 11051;
        public const UInt32 TAG_MARKET_EURONEXT_NominalMarketValueOfTheSecurity = 11052;
        public const UInt32 TAG_MARKET_EURONEXT_QuantityNotation = 11053;
        public const UInt32 TAG_MARKET_EURONEXT_IndicatorOfUnderlyingSecurityOnLending = 11054;
        
        public const UInt32 TAG_MARKET_XETRA_SegmentCode = 11100;
        
        public const UInt32 TAG_MARKET_OMX_SubSegmentName = 11200;
        public const UInt32 TAG_MARKET_OMX_SegmentName = 11201;
        
        public const UInt32 TAG_BPIPE_BSID = 11250;
        public const UInt32 TAG_BPIPE_EntitlementId = 11251;
        
        public const UInt32 TAG_TURQUOISE_Ticker = 11300;
        
        public const UInt32 TAG_SWX_IssuerCountry = 11350;
        /// <summary>
        /// This block skips 11351 and 11352; no constant here uses them.
        /// </summary>
        public const UInt32 TAG_SWX_TradingSessionID = 11353;
        public const UInt32 TAG_SWX_ListingStateCode = 11354;
        public const UInt32 TAG_SWX_ListingStateDesc = 11355;
        
        public const UInt32 TAG_ICE_Term = 11400;
        
        /// <summary>
        /// The final block holds three display-price tags: a primary denominator, a secondary
        /// denominator and a decimal count.
        /// </summary>
        public const UInt32 TAG_MARKET_CME_DisplayPricePrimaryDenominator	= 11500; 
		public const UInt32 TAG_MARKET_CME_DisplayPriceSecondaryDenominator	= 11501; 
		public const UInt32 TAG_MARKET_CME_DisplayPriceNbOfDecimal			= 11502; 

        /// <summary>
        /// Being the only constructor and private, it stops any code outside the class from
        /// creating an instance.
        /// </summary>
        private TagsReferential()
        {
        }
    }
}
