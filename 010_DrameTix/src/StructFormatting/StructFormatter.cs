/*
 * Turns trading records into multi-line text blocks, one line per field. Each public Format method
 * builds a list of field lines in a fixed order. For each line it looks up a pattern by numeric
 * key and formats the field into it, first passing the value through StringOrPlaceholder,
 * CharToText or IntToText, or handing it over raw. The method then gives the list to
 * GenerateOutput, which wraps it in tags named after the record's runtime type and joins it with
 * newlines. No state is kept between calls, so the methods can be called in any order.
 */
namespace StructFormatting
{
    using System.Collections.Generic;
    using global::DrameTix.PS;
    using Messages = ResourceLookup.Messages;

    /// <summary>
    /// Static helpers that render each trading record as a block of labelled lines between an
    /// opening and a closing tag. Each label pattern comes from Messages.GetString by key. A field
    /// that appears in several record types uses the same key everywhere, so changing one lookup
    /// changes every record that shows that field. Every method carries NoInlining, which keeps it
    /// as its own frame in stack traces.
    /// </summary>
    internal class StructFormatter
    {
        /// <summary>
        /// Renders the old and new link state, in that order, as two raw values. The result is four
        /// lines: the opening tag, the two field lines and the closing tag. Both states go to
        /// string.Format unconverted, so any format specifier in patterns 2468 and 2496 applies to
        /// them directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatLinkState(LinkStateStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(2468), o.OldState)); list.Add(string.Format(Messages.GetString(2496), o.NewState)); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Builds eight field lines for a logon result. String fields go through
        /// StringOrPlaceholder and flag characters through CharToText, so a null string or a '\0'
        /// flag still produces a line rather than an empty gap. Status is passed raw. Keys 2524
        /// (status) and 2728 (user name) are also used by the order detail, fill and order
        /// formatters, so their wording is shared with those blocks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatLogonStatus(LogonStatusStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(2524), o.Status)); list.Add(string.Format(Messages.GetString(2548), StringOrPlaceholder(o.Reason))); list.Add(string.Format(Messages.GetString(2572), StringOrPlaceholder(o.DefaultTraderAccount))); list.Add(string.Format(Messages.GetString(2624), CharToText(o.ShowReason))); list.Add(string.Format(Messages.GetString(2656), CharToText(o.DOMEnabled))); list.Add(string.Format(Messages.GetString(2688), CharToText(o.PostTradeAmend))); list.Add(string.Format(Messages.GetString(2728), StringOrPlaceholder(o.UserName))); list.Add(string.Format(Messages.GetString(2756), CharToText(o.GTEnabled))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Emits twelve lines in a fixed order: exchange, contract name and date, then bid, offer
        /// and last, each as a price-and-volume pair, then the three single-character bid, offer
        /// and last flags. Prices are strings and get the null placeholder. Volumes go to
        /// string.Format as raw values, so a numeric format specifier in their patterns is
        /// honoured.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatTickerUpdate(TickerUpdStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(2822), StringOrPlaceholder(o.ContractName))); list.Add(string.Format(Messages.GetString(2858), StringOrPlaceholder(o.ContractDate))); list.Add(string.Format(Messages.GetString(2894), StringOrPlaceholder(o.BidPrice))); list.Add(string.Format(Messages.GetString(2922), o.BidVolume)); list.Add(string.Format(Messages.GetString(2952), StringOrPlaceholder(o.OfferPrice))); list.Add(string.Format(Messages.GetString(2984), o.OfferVolume)); list.Add(string.Format(Messages.GetString(3018), StringOrPlaceholder(o.LastPrice))); list.Add(string.Format(Messages.GetString(3048), o.LastVolume)); list.Add(string.Format(Messages.GetString(3080), CharToText(o.Bid))); list.Add(string.Format(Messages.GetString(3098), CharToText(o.Offer))); list.Add(string.Format(Messages.GetString(3120), CharToText(o.Last))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Produces five lines for an order status change. The two identifier strings fall back to
        /// the placeholder when null, and the status, sequence number and type id are formatted
        /// raw. Key 3232 is the same key FormatOrderDetail uses for OFSeqNumber. There the value is
        /// first turned into text by IntToText, so any numeric specifier in that pattern only takes
        /// effect here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatOrderUpdate(OrderUpdStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3140), StringOrPlaceholder(o.OrderID))); list.Add(string.Format(Messages.GetString(3166), StringOrPlaceholder(o.OldOrderID))); list.Add(string.Format(Messages.GetString(3198), o.OrderStatus)); list.Add(string.Format(Messages.GetString(3232), o.OFSeqNumber)); list.Add(string.Format(Messages.GetString(3266), o.OrderTypeId)); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Renders the longest record, one line per field in the order written, so reordering the
        /// Add calls reorders the output. Most text fields share keys with FormatNewOrder,
        /// FormatAmendOrder and FormatFill, so a pattern change shows up in all of them. A few ints
        /// (MinClipSize, MaxClipSize, OFSeqNumber, GTStatus) are converted early with IntToText,
        /// while others such as Lots and Xref go raw. A null string or '\0' char in any field still
        /// yields a labelled line holding the placeholder text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatOrderDetail(OrderDetailStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3300), o.Index)); list.Add(string.Format(Messages.GetString(3322), CharToText(o.Historic))); list.Add(string.Format(Messages.GetString(3350), CharToText(o.Checked))); list.Add(string.Format(Messages.GetString(3140), StringOrPlaceholder(o.OrderID))); list.Add(string.Format(Messages.GetString(3376), StringOrPlaceholder(o.DisplayID))); list.Add(string.Format(Messages.GetString(3406), StringOrPlaceholder(o.ExchOrderID))); list.Add(string.Format(Messages.GetString(2728), StringOrPlaceholder(o.UserName))); list.Add(string.Format(Messages.GetString(3440), StringOrPlaceholder(o.TraderAccount))); list.Add(string.Format(Messages.GetString(3478), StringOrPlaceholder(o.OrderType))); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(2822), StringOrPlaceholder(o.ContractName))); list.Add(string.Format(Messages.GetString(2858), StringOrPlaceholder(o.ContractDate))); list.Add(string.Format(Messages.GetString(3508), CharToText(o.BuyOrSell))); list.Add(string.Format(Messages.GetString(3538), StringOrPlaceholder(o.Price))); list.Add(string.Format(Messages.GetString(3560), StringOrPlaceholder(o.Price2))); list.Add(string.Format(Messages.GetString(3584), o.Lots)); list.Add(string.Format(Messages.GetString(3604), StringOrPlaceholder(o.LinkedOrder))); list.Add(string.Format(Messages.GetString(3638), o.AmountFilled)); list.Add(string.Format(Messages.GetString(3674), o.NoOfFills)); list.Add(string.Format(Messages.GetString(3704), StringOrPlaceholder(o.AveragePrice))); list.Add(string.Format(Messages.GetString(2524), o.Status)); list.Add(string.Format(Messages.GetString(3740), CharToText(o.OpenOrClose))); list.Add(string.Format(Messages.GetString(3774), StringOrPlaceholder(o.DateSent))); list.Add(string.Format(Messages.GetString(3802), StringOrPlaceholder(o.TimeSent))); list.Add(string.Format(Messages.GetString(3830), StringOrPlaceholder(o.DateHostRecd))); list.Add(string.Format(Messages.GetString(3866), StringOrPlaceholder(o.TimeHostRecd))); list.Add(string.Format(Messages.GetString(3902), StringOrPlaceholder(o.DateExchRecd))); list.Add(string.Format(Messages.GetString(3938), StringOrPlaceholder(o.TimeExchRecd))); list.Add(string.Format(Messages.GetString(3974), StringOrPlaceholder(o.DateExchAckn))); list.Add(string.Format(Messages.GetString(4010), StringOrPlaceholder(o.TimeExchAckn))); list.Add(string.Format(Messages.GetString(4046), StringOrPlaceholder(o.NonExecReason))); list.Add(string.Format(Messages.GetString(4084), o.Xref)); list.Add(string.Format(Messages.GetString(4104), o.XrefP)); list.Add(string.Format(Messages.GetString(4126), o.UpdateSeq)); list.Add(string.Format(Messages.GetString(4156), StringOrPlaceholder(o.GoodTillDate))); list.Add(string.Format(Messages.GetString(4192), StringOrPlaceholder(o.Reference))); list.Add(string.Format(Messages.GetString(4222), o.Priority)); list.Add(string.Format(Messages.GetString(4250), StringOrPlaceholder(o.TriggerDate))); list.Add(string.Format(Messages.GetString(4284), StringOrPlaceholder(o.TriggerTime))); list.Add(string.Format(Messages.GetString(4318), o.SubState)); list.Add(string.Format(Messages.GetString(4346), StringOrPlaceholder(o.BatchID))); list.Add(string.Format(Messages.GetString(4372), StringOrPlaceholder(o.BatchType))); list.Add(string.Format(Messages.GetString(4402), o.BatchCount)); list.Add(string.Format(Messages.GetString(4434), StringOrPlaceholder(o.BatchStatus))); list.Add(string.Format(Messages.GetString(4468), StringOrPlaceholder(o.ParentID))); list.Add(string.Format(Messages.GetString(4496), CharToText(o.DoneForDay))); list.Add(string.Format(Messages.GetString(4528), StringOrPlaceholder(o.BigRefField))); list.Add(string.Format(Messages.GetString(4562), o.Timeout)); list.Add(string.Format(Messages.GetString(4588), StringOrPlaceholder(o.QuoteID))); list.Add(string.Format(Messages.GetString(4614), o.LotsPosted)); list.Add(string.Format(Messages.GetString(4646), o.ChildCount)); list.Add(string.Format(Messages.GetString(4678), o.ActLots)); list.Add(string.Format(Messages.GetString(4704), StringOrPlaceholder(o.SenderLocationID))); list.Add(string.Format(Messages.GetString(4748), StringOrPlaceholder(o.Rawprice))); list.Add(string.Format(Messages.GetString(4776), StringOrPlaceholder(o.Rawprice2))); list.Add(string.Format(Messages.GetString(4806), StringOrPlaceholder(o.ExecutionID))); list.Add(string.Format(Messages.GetString(4840), StringOrPlaceholder(o.ClientID))); list.Add(string.Format(Messages.GetString(4868), StringOrPlaceholder(o.ESARef))); list.Add(string.Format(Messages.GetString(4892), StringOrPlaceholder(o.ISINCode))); list.Add(string.Format(Messages.GetString(4920), StringOrPlaceholder(o.CashPrice))); list.Add(string.Format(Messages.GetString(4950), CharToText(o.Methodology))); list.Add(string.Format(Messages.GetString(4984), StringOrPlaceholder(o.BasisRef))); list.Add(string.Format(Messages.GetString(5012), StringOrPlaceholder(o.EntryDate))); list.Add(string.Format(Messages.GetString(5042), StringOrPlaceholder(o.EntryTime))); list.Add(string.Format(Messages.GetString(5072), CharToText(o.APIM))); list.Add(string.Format(Messages.GetString(5092), StringOrPlaceholder(o.APIMUser))); list.Add(string.Format(Messages.GetString(5120), StringOrPlaceholder(o.ICSNearLegPrice))); list.Add(string.Format(Messages.GetString(5162), StringOrPlaceholder(o.ICSFarLegPrice))); list.Add(string.Format(Messages.GetString(5202), StringOrPlaceholder(o.CreationDate))); list.Add(string.Format(Messages.GetString(5238), o.OrderHistorySeq)); list.Add(string.Format(Messages.GetString(5280), IntToText(o.MinClipSize))); list.Add(string.Format(Messages.GetString(5314), IntToText(o.MaxClipSize))); list.Add(string.Format(Messages.GetString(5348), CharToText(o.Randomise))); list.Add(string.Format(Messages.GetString(5378), CharToText(o.ProfitLevel))); list.Add(string.Format(Messages.GetString(3232), IntToText(o.OFSeqNumber))); list.Add(string.Format(Messages.GetString(5412), StringOrPlaceholder(o.ExchangeField))); list.Add(string.Format(Messages.GetString(5450), StringOrPlaceholder(o.BOFID))); list.Add(string.Format(Messages.GetString(5472), StringOrPlaceholder(o.Badge))); list.Add(string.Format(Messages.GetString(5494), IntToText(o.GTStatus))); list.Add(string.Format(Messages.GetString(5522), StringOrPlaceholder(o.LocalUserName))); list.Add(string.Format(Messages.GetString(5560), StringOrPlaceholder(o.LocalTrader))); list.Add(string.Format(Messages.GetString(5594), StringOrPlaceholder(o.LocalBOF))); list.Add(string.Format(Messages.GetString(5622), StringOrPlaceholder(o.LocalOrderID))); list.Add(string.Format(Messages.GetString(5658), StringOrPlaceholder(o.LocalExAcct))); list.Add(string.Format(Messages.GetString(5692), StringOrPlaceholder(o.RoutingID1))); list.Add(string.Format(Messages.GetString(5724), StringOrPlaceholder(o.RoutingID2))); list.Add(string.Format(Messages.GetString(5756), StringOrPlaceholder(o.FreeTextField1))); list.Add(string.Format(Messages.GetString(5796), StringOrPlaceholder(o.FreeTextField2))); list.Add(string.Format(Messages.GetString(5836), CharToText(o.Inactive))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Emits eleven lines describing an order type: name and exchange, the type id, the counts
        /// of prices, volumes and dates, four single-character flags and the ticket type. Key 6148
        /// labels TicketType here as a string with the null placeholder. FormatExchange reuses the
        /// same key for a char field through CharToText, so the pattern has to suit both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatOrderType(OrderTypeStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3478), StringOrPlaceholder(o.OrderType))); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(5864), o.OrderTypeID)); list.Add(string.Format(Messages.GetString(5898), o.NumPricesReqd)); list.Add(string.Format(Messages.GetString(5936), o.NumVolumesReqd)); list.Add(string.Format(Messages.GetString(5976), o.NumDatesReqd)); list.Add(string.Format(Messages.GetString(6012), CharToText(o.AutoCreated))); list.Add(string.Format(Messages.GetString(6046), CharToText(o.TimeTriggered))); list.Add(string.Format(Messages.GetString(6084), CharToText(o.RealSynthetic))); list.Add(string.Format(Messages.GetString(6122), CharToText(o.GTCFlag))); list.Add(string.Format(Messages.GetString(6148), StringOrPlaceholder(o.TicketType))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Four lines per trader account: account and back-office id as placeholder-guarded
        /// strings, the tradeable flag through CharToText, and LossLimit raw. Key 6216 is shared
        /// with FormatContract's Tradeable line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatTraderAccount(TraderAcctStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3440), StringOrPlaceholder(o.TraderAccount))); list.Add(string.Format(Messages.GetString(6180), StringOrPlaceholder(o.BackOfficeID))); list.Add(string.Format(Messages.GetString(6216), CharToText(o.Tradeable))); list.Add(string.Format(Messages.GetString(6246), o.LossLimit)); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Fourteen lines for an exchange's capabilities. Most are single-character flags, each of
        /// which reads as the placeholder from key 7804 when it holds '\0'. Strategy and Decimals
        /// are passed raw, and GTStatus goes through IntToText just as it does in FormatContract
        /// and FormatOrderDetail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatExchange(ExchangeStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(6276), StringOrPlaceholder(o.Name))); list.Add(string.Format(Messages.GetString(6296), CharToText(o.QueryEnabled))); list.Add(string.Format(Messages.GetString(6332), CharToText(o.AmendEnabled))); list.Add(string.Format(Messages.GetString(6368), o.Strategy)); list.Add(string.Format(Messages.GetString(6396), CharToText(o.CustomDecs))); list.Add(string.Format(Messages.GetString(6428), o.Decimals)); list.Add(string.Format(Messages.GetString(6148), CharToText(o.TicketType))); list.Add(string.Format(Messages.GetString(6456), CharToText(o.RFQA))); list.Add(string.Format(Messages.GetString(6476), CharToText(o.RFQT))); list.Add(string.Format(Messages.GetString(6496), CharToText(o.EnableBlock))); list.Add(string.Format(Messages.GetString(6530), CharToText(o.EnableBasis))); list.Add(string.Format(Messages.GetString(6564), CharToText(o.EnableAA))); list.Add(string.Format(Messages.GetString(6592), CharToText(o.EnableCross))); list.Add(string.Format(Messages.GetString(5494), IntToText(o.GTStatus))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Renders one contract leg as five string lines, each with the null placeholder. It is
        /// public and also called by FormatContract, so a leg block can appear on its own or nested
        /// inside a contract block. Either way its tags carry the leg's own type name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatLeg(LegStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(6626), StringOrPlaceholder(o.ContractType))); list.Add(string.Format(Messages.GetString(6662), StringOrPlaceholder(o.ExchangeCommodityName))); list.Add(string.Format(Messages.GetString(6716), StringOrPlaceholder(o.ExchangeMaturityCode))); list.Add(string.Format(Messages.GetString(6768), StringOrPlaceholder(o.StrikePrice))); list.Add(string.Format(Messages.GetString(6802), StringOrPlaceholder(o.ID))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Emits sixteen contract field lines, then appends nested leg blocks when ExternalID is
        /// not null. The loop stops at whichever is smaller, NumberOfLegs or 2. With NumberOfLegs 3
        /// it formats legs 0 and 1, and with 0 or less it adds none. Each leg block is a single
        /// list entry with its own embedded newlines, so the joined text shows complete tagged leg
        /// blocks just before the contract's closing tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatContract(ContractStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(2822), StringOrPlaceholder(o.ContractName))); list.Add(string.Format(Messages.GetString(2858), StringOrPlaceholder(o.ContractDate))); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(6818), StringOrPlaceholder(o.ExpiryDate))); list.Add(string.Format(Messages.GetString(6850), StringOrPlaceholder(o.LastTradeDate))); list.Add(string.Format(Messages.GetString(6888), o.NumberOfLegs)); list.Add(string.Format(Messages.GetString(6924), o.TicksPerPoint)); list.Add(string.Format(Messages.GetString(6962), StringOrPlaceholder(o.TickSize))); list.Add(string.Format(Messages.GetString(6216), CharToText(o.Tradeable))); list.Add(string.Format(Messages.GetString(5494), IntToText(o.GTStatus))); list.Add(string.Format(Messages.GetString(6990), StringOrPlaceholder(o.Margin))); list.Add(string.Format(Messages.GetString(7014), CharToText(o.ESATemplate))); list.Add(string.Format(Messages.GetString(7048), StringOrPlaceholder(o.MarketRef))); list.Add(string.Format(Messages.GetString(7078), StringOrPlaceholder(o.lnExchangeName))); list.Add(string.Format(Messages.GetString(7118), StringOrPlaceholder(o.lnContractName))); list.Add(string.Format(Messages.GetString(7158), StringOrPlaceholder(o.lnContractDate))); if (o.ExternalID != null) { for (int i = 0; i < o.NumberOfLegs && i < 2; i++) { list.Add(FormatLeg(o.ExternalID[i])); } } return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Two lines linking a fill to its order. OrderID uses key 3140, the same label as in the
        /// order formatters. The fill id uses key 7198, which differs from the 7222 key that
        /// FormatFill uses for its FillId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFillUpdate(FillUpdStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3140), StringOrPlaceholder(o.OrderID))); list.Add(string.Format(Messages.GetString(7198), StringOrPlaceholder(o.FillID))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Formats a fill execution with its contract, side, size, price, timestamps and
        /// identifiers, one line each in the order written. GTStatus is passed raw here, while
        /// FormatContract and FormatExchange convert it with IntToText first. With a plain {0}
        /// pattern both give the same text, but only here would a numeric format specifier in
        /// pattern 5494 take effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFill(FillStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3300), o.Index)); list.Add(string.Format(Messages.GetString(7222), StringOrPlaceholder(o.FillId))); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(2822), StringOrPlaceholder(o.ContractName))); list.Add(string.Format(Messages.GetString(2858), StringOrPlaceholder(o.ContractDate))); list.Add(string.Format(Messages.GetString(3508), CharToText(o.BuyOrSell))); list.Add(string.Format(Messages.GetString(3584), o.Lots)); list.Add(string.Format(Messages.GetString(3538), StringOrPlaceholder(o.Price))); list.Add(string.Format(Messages.GetString(3140), StringOrPlaceholder(o.OrderID))); list.Add(string.Format(Messages.GetString(7246), StringOrPlaceholder(o.DateFilled))); list.Add(string.Format(Messages.GetString(7278), StringOrPlaceholder(o.TimeFilled))); list.Add(string.Format(Messages.GetString(3830), StringOrPlaceholder(o.DateHostRecd))); list.Add(string.Format(Messages.GetString(3866), StringOrPlaceholder(o.TimeHostRecd))); list.Add(string.Format(Messages.GetString(7310), StringOrPlaceholder(o.ExchOrderId))); list.Add(string.Format(Messages.GetString(7344), o.FillType)); list.Add(string.Format(Messages.GetString(3440), StringOrPlaceholder(o.TraderAccount))); list.Add(string.Format(Messages.GetString(2728), StringOrPlaceholder(o.UserName))); list.Add(string.Format(Messages.GetString(7372), StringOrPlaceholder(o.ExchangeFillID))); list.Add(string.Format(Messages.GetString(7412), StringOrPlaceholder(o.ExchangeRawPrice))); list.Add(string.Format(Messages.GetString(4806), StringOrPlaceholder(o.ExecutionID))); list.Add(string.Format(Messages.GetString(5494), o.GTStatus)); list.Add(string.Format(Messages.GetString(7456), o.SubType)); list.Add(string.Format(Messages.GetString(7482), StringOrPlaceholder(o.CounterParty))); list.Add(string.Format(Messages.GetString(7518), StringOrPlaceholder(o.Leg))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Renders an order submission. The field list largely matches FormatOrderDetail's and uses
        /// the same keys, so the two blocks line up field by field. It also adds TriggerNow,
        /// YDSPAudit and TicketVersion. MinClipSize and MaxClipSize are passed raw here, whereas
        /// FormatOrderDetail turns them into text with IntToText first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatNewOrder(NewOrderStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3440), StringOrPlaceholder(o.TraderAccount))); list.Add(string.Format(Messages.GetString(3478), StringOrPlaceholder(o.OrderType))); list.Add(string.Format(Messages.GetString(2786), StringOrPlaceholder(o.ExchangeName))); list.Add(string.Format(Messages.GetString(2822), StringOrPlaceholder(o.ContractName))); list.Add(string.Format(Messages.GetString(2858), StringOrPlaceholder(o.ContractDate))); list.Add(string.Format(Messages.GetString(3508), CharToText(o.BuyOrSell))); list.Add(string.Format(Messages.GetString(3538), StringOrPlaceholder(o.Price))); list.Add(string.Format(Messages.GetString(3560), StringOrPlaceholder(o.Price2))); list.Add(string.Format(Messages.GetString(3584), o.Lots)); list.Add(string.Format(Messages.GetString(3604), StringOrPlaceholder(o.LinkedOrder))); list.Add(string.Format(Messages.GetString(3740), CharToText(o.OpenOrClose))); list.Add(string.Format(Messages.GetString(4084), o.Xref)); list.Add(string.Format(Messages.GetString(4104), o.XrefP)); list.Add(string.Format(Messages.GetString(4156), StringOrPlaceholder(o.GoodTillDate))); list.Add(string.Format(Messages.GetString(7536), CharToText(o.TriggerNow))); list.Add(string.Format(Messages.GetString(4192), StringOrPlaceholder(o.Reference))); list.Add(string.Format(Messages.GetString(4868), StringOrPlaceholder(o.ESARef))); list.Add(string.Format(Messages.GetString(4222), o.Priority)); list.Add(string.Format(Messages.GetString(4250), StringOrPlaceholder(o.TriggerDate))); list.Add(string.Format(Messages.GetString(4284), StringOrPlaceholder(o.TriggerTime))); list.Add(string.Format(Messages.GetString(4346), StringOrPlaceholder(o.BatchID))); list.Add(string.Format(Messages.GetString(4372), StringOrPlaceholder(o.BatchType))); list.Add(string.Format(Messages.GetString(4402), o.BatchCount)); list.Add(string.Format(Messages.GetString(4434), StringOrPlaceholder(o.BatchStatus))); list.Add(string.Format(Messages.GetString(4468), StringOrPlaceholder(o.ParentID))); list.Add(string.Format(Messages.GetString(4496), CharToText(o.DoneForDay))); list.Add(string.Format(Messages.GetString(4528), StringOrPlaceholder(o.BigRefField))); list.Add(string.Format(Messages.GetString(4704), StringOrPlaceholder(o.SenderLocationID))); list.Add(string.Format(Messages.GetString(4748), StringOrPlaceholder(o.Rawprice))); list.Add(string.Format(Messages.GetString(4776), StringOrPlaceholder(o.Rawprice2))); list.Add(string.Format(Messages.GetString(4806), StringOrPlaceholder(o.ExecutionID))); list.Add(string.Format(Messages.GetString(4840), StringOrPlaceholder(o.ClientID))); list.Add(string.Format(Messages.GetString(5072), CharToText(o.APIM))); list.Add(string.Format(Messages.GetString(5092), StringOrPlaceholder(o.APIMUser))); list.Add(string.Format(Messages.GetString(7568), StringOrPlaceholder(o.YDSPAudit))); list.Add(string.Format(Messages.GetString(5120), StringOrPlaceholder(o.ICSNearLegPrice))); list.Add(string.Format(Messages.GetString(5162), StringOrPlaceholder(o.ICSFarLegPrice))); list.Add(string.Format(Messages.GetString(5280), o.MinClipSize)); list.Add(string.Format(Messages.GetString(5314), o.MaxClipSize)); list.Add(string.Format(Messages.GetString(5348), CharToText(o.Randomise))); list.Add(string.Format(Messages.GetString(6148), StringOrPlaceholder(o.TicketType))); list.Add(string.Format(Messages.GetString(7598), StringOrPlaceholder(o.TicketVersion))); list.Add(string.Format(Messages.GetString(5412), StringOrPlaceholder(o.ExchangeField))); list.Add(string.Format(Messages.GetString(5450), StringOrPlaceholder(o.BOFID))); list.Add(string.Format(Messages.GetString(5472), StringOrPlaceholder(o.Badge))); list.Add(string.Format(Messages.GetString(5522), StringOrPlaceholder(o.LocalUserName))); list.Add(string.Format(Messages.GetString(5560), StringOrPlaceholder(o.LocalTrader))); list.Add(string.Format(Messages.GetString(5594), StringOrPlaceholder(o.LocalBOF))); list.Add(string.Format(Messages.GetString(5622), StringOrPlaceholder(o.LocalOrderID))); list.Add(string.Format(Messages.GetString(5658), StringOrPlaceholder(o.LocalExAcct))); list.Add(string.Format(Messages.GetString(5692), StringOrPlaceholder(o.RoutingID1))); list.Add(string.Format(Messages.GetString(5724), StringOrPlaceholder(o.RoutingID2))); list.Add(string.Format(Messages.GetString(5836), CharToText(o.Inactive))); return GenerateOutput(list, o); }
        
        
        /// <summary>
        /// Formats an order amendment's values, starting with price, lots and linking and ending
        /// with AmendOrderType under key 7660. The keys are the ones FormatNewOrder uses for the
        /// same fields. BatchCount and MaxClipSize are converted with IntToText before formatting,
        /// and Priority and Lots go raw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatAmendOrder(AmendOrderStruct o) { List<string> list = new List<string>(); list.Add(string.Format(Messages.GetString(3538), StringOrPlaceholder(o.Price))); list.Add(string.Format(Messages.GetString(3560), StringOrPlaceholder(o.Price2))); list.Add(string.Format(Messages.GetString(3584), o.Lots)); list.Add(string.Format(Messages.GetString(3604), StringOrPlaceholder(o.LinkedOrder))); list.Add(string.Format(Messages.GetString(3740), CharToText(o.OpenOrClose))); list.Add(string.Format(Messages.GetString(7636), StringOrPlaceholder(o.Trader))); list.Add(string.Format(Messages.GetString(4192), StringOrPlaceholder(o.Reference))); list.Add(string.Format(Messages.GetString(4222), o.Priority)); list.Add(string.Format(Messages.GetString(4250), StringOrPlaceholder(o.TriggerDate))); list.Add(string.Format(Messages.GetString(4284), StringOrPlaceholder(o.TriggerTime))); list.Add(string.Format(Messages.GetString(4346), StringOrPlaceholder(o.BatchID))); list.Add(string.Format(Messages.GetString(4372), StringOrPlaceholder(o.BatchType))); list.Add(string.Format(Messages.GetString(4402), IntToText(o.BatchCount))); list.Add(string.Format(Messages.GetString(4434), StringOrPlaceholder(o.BatchStatus))); list.Add(string.Format(Messages.GetString(4468), StringOrPlaceholder(o.ParentID))); list.Add(string.Format(Messages.GetString(4496), CharToText(o.DoneForDay))); list.Add(string.Format(Messages.GetString(4528), StringOrPlaceholder(o.BigRefField))); list.Add(string.Format(Messages.GetString(4704), StringOrPlaceholder(o.SenderLocationID))); list.Add(string.Format(Messages.GetString(4748), StringOrPlaceholder(o.Rawprice))); list.Add(string.Format(Messages.GetString(4776), StringOrPlaceholder(o.Rawprice2))); list.Add(string.Format(Messages.GetString(4806), StringOrPlaceholder(o.ExecutionID))); list.Add(string.Format(Messages.GetString(4840), StringOrPlaceholder(o.ClientID))); list.Add(string.Format(Messages.GetString(4868), StringOrPlaceholder(o.ESARef))); list.Add(string.Format(Messages.GetString(7568), StringOrPlaceholder(o.YDSPAudit))); list.Add(string.Format(Messages.GetString(5120), StringOrPlaceholder(o.ICSNearLegPrice))); list.Add(string.Format(Messages.GetString(5162), StringOrPlaceholder(o.ICSFarLegPrice))); list.Add(string.Format(Messages.GetString(5314), IntToText(o.MaxClipSize))); list.Add(string.Format(Messages.GetString(5522), StringOrPlaceholder(o.LocalUserName))); list.Add(string.Format(Messages.GetString(5560), StringOrPlaceholder(o.LocalTrader))); list.Add(string.Format(Messages.GetString(5594), StringOrPlaceholder(o.LocalBOF))); list.Add(string.Format(Messages.GetString(5622), StringOrPlaceholder(o.LocalOrderID))); list.Add(string.Format(Messages.GetString(5658), StringOrPlaceholder(o.LocalExAcct))); list.Add(string.Format(Messages.GetString(5692), StringOrPlaceholder(o.RoutingID1))); list.Add(string.Format(Messages.GetString(5724), StringOrPlaceholder(o.RoutingID2))); list.Add(string.Format(Messages.GetString(7660), StringOrPlaceholder(o.AmendOrderType))); return GenerateOutput(list, o); }

        /// <summary>
        /// Shared tail of every Format method. It mutates the caller's list by putting the opening
        /// tag at index 0 and appending the closing tag, then joins all entries with the platform's
        /// newline. For example, a list of two field lines becomes four lines with three newline
        /// separators and no trailing newline. Entries that already contain newlines, like nested
        /// leg blocks, are kept as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GenerateOutput(List<string> list, object o) { list.Insert(0, OpeningTag(o)); list.Add(ClosingTag(o)); return string.Join(System.Environment.NewLine, list.ToArray()); }
        /// <summary>
        /// Builds the opening tag from pattern 7700 and the runtime type name of the argument, not
        /// a namespace-qualified name. Because o is typed object, the record is boxed on the way
        /// in, and GetType still reports the record's own type name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string OpeningTag(object o) { return string.Format(Messages.GetString(7700), o.GetType().Name); }
        /// <summary>
        /// Counterpart of OpeningTag using pattern 7748 and the same type name, so every block's
        /// closing tag names the same type as its opening tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ClosingTag(object o) { return string.Format(Messages.GetString(7748), o.GetType().Name); }
        /// <summary>
        /// Replaces only null with the text of key 7792. An empty string is not null, so it passes
        /// through unchanged and gives a line whose value part is blank.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string StringOrPlaceholder(string o) { return o != null ? o : Messages.GetString(7792); }
        /// <summary>
        /// Treats the '\0' character as "no value" and returns the text of key 7804 for it. Any
        /// other character becomes a one-character string, so 'Y' yields "Y".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string CharToText(char o) { return o != 0 ? $"{o}" : Messages.GetString(7804); }
        /// <summary>
        /// Converts the int to text in the current culture before it reaches string.Format. Because
        /// the argument is then a string, any numeric format specifier in the pattern is ignored,
        /// and -5 yields "-5" under common cultures.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string IntToText(int o) { return $"{o}"; }
        /// <summary>
        /// Returns the byte's decimal text in the current culture, so a byte of 7 gives "7". Values
        /// range from "0" to "255".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ByteToText(byte o) { return $"{o}"; }
    }
}
