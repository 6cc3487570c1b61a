/*
 * Turns feed text and local files into FeedOS values: timestamps, instrument codes, order-book
 * refreshes and deltas, trade, signal and value-update lines, and referential and mapping files.
 * Most methods return a success flag and deliver results through out or ref parameters, while a
 * few only validate. Event parsers read columns at fixed positions of an already split line. The
 * two order-book side parsers share one bracketed grammar, and Referential passes each
 * tab-separated row to InstrumentCharacteritics, which packs the code through Instrument. The only
 * shared state is a fixed en-US culture and the packing bit position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using FeedOSAPI.Types;

namespace FeedOSAPI
{
    /// <summary>
    /// Convenient parsing methods.
    /// </summary>
    public class Parse
    {
        /// <summary>
        /// A fixed en-US culture for every double parse here, so '.' is the decimal separator
        /// whatever the machine's culture, and a feed value such as 10.5 parses the same
        /// everywhere.
        /// </summary>
        private static CultureInfo feedOSCultureInfo = new CultureInfo("en-US");

        /// <summary>
        /// With only private constructors and static members, Parse is never instantiated outside
        /// itself; callers use the static methods directly.
        /// </summary>
        private Parse()
        {
        }

        private Parse(Parse parse)
        {
        }

        /// <summary>
        /// Converts a UTC time in "yyyy-MM-dd HH:mm:ss" UTC format into a .Net DateTime
        /// or "null" string into DateTime.MinValue.
        /// If an error occurs false is returned and "dateTime" is not modified.
        /// <param name="timestamp">the UTC time in "yyyy-MM-dd HH:mm:ss" or "null" string to parse.</param>
        /// <param name="dateTime">out the DateTime to set.</param>
        /// </summary>
        /// <returns>
        /// true or false depending on the states of the operation.
        /// </returns>
        public static bool DateTime(string      timestamp, 
                                    out System.DateTime dateTime)
        {
            try
            {
                // The literal text "null" (not a null reference) maps to DateTime.MinValue and
                // counts as success.
                if (timestamp == "null")
                {
                    dateTime = System.DateTime.MinValue;

                    return true;
                }

                // "now" yields the current UTC clock time, so two calls give different results.
                if (timestamp == "now")
                {
                    dateTime = System.DateTime.UtcNow;

                    return true;
                }

                // Exactly 19 characters: date, a space, then time to the second. With
                // DateTimeStyles.None the result has Kind Unspecified even though the text is UTC.
                if ((timestamp.Length == 19) &&
                    (System.DateTime.TryParseExact(timestamp, "yyyy-MM-dd HH:mm:ss", 
                                              System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, 
                                              System.Globalization.DateTimeStyles.None, out dateTime)))
                    return true;

                // 23 characters: the same layout plus a colon (not a dot) and three millisecond
                // digits, ending like "...:05:678".
                if ((timestamp.Length == 23) &&
                    (System.DateTime.TryParseExact(timestamp, "yyyy-MM-dd HH:mm:ss:fff", 
                                              System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, 
                                              System.Globalization.DateTimeStyles.None, out dateTime)))
                    return true;
            }
            catch (Exception ex)
            {
                // A null timestamp reaches here, because reading its Length throws
                // NullReferenceException; the message is printed and the method falls through to
                // the failure result.
                Console.WriteLine(ex.Message);
            }

            // Every failure path (wrong length, pattern mismatch or caught exception) leaves
            // MinValue in dateTime and returns false, so the value alone cannot tell "null" input
            // from bad input.
            dateTime = System.DateTime.MinValue;

            return false;
        }

        /// <summary>
        /// Accepts a plain decimal code such as "42" or a two-part "market/local" form; any other
        /// shape, including empty parts, extra slashes or a null string, yields 0 and false.
        /// </summary>
        public static bool Instrument(string instrumentStr, out uint instrumentCode)
        {
            try
            {
                string[] tokens = instrumentStr.Split('/');
                if (tokens.Length == 1 && tokens[0].Length > 0)
                {
                    // UInt32.TryParse rejects negatives, decimals and values above 4294967295,
                    // returning false and writing 0.
                    return UInt32.TryParse(tokens[0], out instrumentCode);
                }
                if (tokens.Length == 2 && tokens[0].Length > 0 && tokens[1].Length > 0)
                {
                    uint instrumentSecondPart, instrumentThirdPart;
                    if (UInt32.TryParse(tokens[0], out instrumentSecondPart) && UInt32.TryParse(tokens[1], out instrumentThirdPart))
                    {
                        // Packs the two parts: the first is shifted left by
                        // INSTRUMENT_CODE_MARKET_POS (21) bits and ORed with the second. Example:
                        // "3/42" gives 3 << 21 = 6291456, OR 42 = 6291498.
                        instrumentCode = instrumentSecondPart << INSTRUMENT_CODE_MARKET_POS | instrumentThirdPart;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a null string can throw here; the message is logged with the method name.
                System.Console.WriteLine("FeedOSAPI.Parse.Instrument: " + ex.Message);
            }

            // Reached for any unmatched shape, e.g. "" (one empty token), "3/" or "1/2/3".
            instrumentCode = 0;
            return false;
        }

        public static bool FOSMarketIdLocalCodeStr(string instrumentStr)
        {
            try
            {
                string[] tokens = instrumentStr.Split('@');
                if (tokens.Length == 2 && tokens[0].Length > 0 && tokens[1].Length > 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("FeedOSAPI.Parse.FOSMarketIdLocalCodeStr: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Splits "source!exchange@code" in two stages, first on '!' and then the right half on
        /// '@'. Example: "S!X@ABC" gives source "S", securityExchange "X" and localCodeStr "ABC".
        /// There is no try block, so a null string throws to the caller.
        /// </summary>
        public static bool Instrument(string instrument, out string source, out string securityExchange, out string localCodeStr)
        {
            string[] tokens1 = instrument.Split('!');
            if (tokens1.Length == 2 && tokens1[0].Length > 0 && tokens1[1].Length > 0)
            {
                string[] tokens2 = tokens1[1].Split('@');
                if (tokens2.Length == 2 && tokens2[0].Length > 0 && tokens2[1].Length > 0)
                {
                    source = tokens1[0];
                    securityExchange = tokens2[0];
                    localCodeStr = tokens2[1];
                    return true;
                }
            }

            // All three outputs are null on failure, e.g. for "X@ABC" (no '!') or "S!X@A@B" (two
            // '@').
            source = null;
            securityExchange = null;
            localCodeStr = null;
            return false;
        }
        
        /// <summary>
        /// With 10 or more columns and an instrument code in the first (INTERNAL) column, builds
        /// characteristics with that code and an empty tag list.
        /// </summary>
        public static bool InstrumentCharacteritics(string[] columns, 
                                                    ref InstrumentCharacteristics instrumentCharacteristics)
        {
            try
            {
                uint instrumentCode;
                // Columns 1 to 9 are counted but not read, so only column 0 reaches the result; it
                // may be plain or in the "market/local" form that Instrument accepts.
                if (columns.Length >= 10 && Instrument(columns[0], out instrumentCode))
                {
                    List<TagNumAndValue> tagNumAndValues = new List<TagNumAndValue>();
                    instrumentCharacteristics = new InstrumentCharacteristics(instrumentCode, tagNumAndValues);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // A short row or an unparsable code returns false and leaves the ref argument as it
            // was.
            return false;
        }
        
        /// <summary>
        /// The exact expected first line of a referential file: eighteen column names, each
        /// followed by a tab, including a trailing tab after the last. Referential compares with
        /// ==, so any difference in spelling, order or trailing tab makes it read the header as a
        /// data row, which then fails.
        /// </summary>
        private const string referentialHeader = "INTERNAL" + "\t" + 
                                                 "FOSMarketId" + "\t" +
                                                 "LocalCodeStr" + "\t" + 
                                                 "SecurityType" + "\t" + 
                                                 "CFICode" + "\t" + 
                                                 "ISIN" + "\t" + 
                                                 "Symbol" + "\t" + 
                                                 "Description" + "\t" + 
                                                 "CountryOfIssue" + "\t" + 
                                                 "PriceCurrency" + "\t" + 
                                                 "NbLegs" + "\t" + 
                                                 "UnderlyingFOSInstrumentCode" + "\t" + 
                                                 "UnderlyingLocalCodeStr" + "\t" + 
                                                 "MaturityYear" + "\t" + 
                                                 "MaturityMonth" + "\t" + 
                                                 "StrikePrice" + "\t" + 
                                                 "OptAttributeVersion" + "\t" + 
                                                 "InternalSourceId" + "\t";

        /// <summary>
        /// Reads one side of a full order-book refresh and stores it on orderBookRefresh. The side
        /// text is either "Side[start,n" followed by '[' or ']' and then "(PxS,PxS,...)", or
        /// "Side]level]" for an empty side. Example: "Bid[0,2](10.5x100,10.4x200)" sets
        /// BidStartLevel 0, IsBidEndReached true and two bid limits.
        /// </summary>
        public static bool OrderBookRefreshSetFromString(OrderBookRefresh orderBookRefresh, string orderBookEntryListUpdate)
        {
            try
            {
                if (orderBookEntryListUpdate.Length >= 3)
                {
                    // The first three characters pick the side; any other prefix falls through to
                    // false.
                    string bidOrAsk = orderBookEntryListUpdate.Substring(0, 3);

                    if (bidOrAsk == "Bid" || bidOrAsk == "Ask")
                    {
                        orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(3);

                        if (orderBookEntryListUpdate.Length >= 1)
                        {
                            char c = orderBookEntryListUpdate[0];

                            if (c == '[')
                            {
                                orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(1);

                                // The start level is the text between '[' and the first comma;
                                // Int32.Parse throws on non-numeric text, which the catch turns
                                // into false.
                                int idx = orderBookEntryListUpdate.IndexOf(',');
                                if (idx == -1)
                                    return false;

                                int startLevel = Int32.Parse(orderBookEntryListUpdate.Substring(0, idx));

                                orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(idx + 1);

                                // The level count ends at whichever bracket comes first. That
                                // bracket is kept in c3: ']' marks the list as reaching the end of
                                // the book, and '[' means more levels follow.
                                idx = orderBookEntryListUpdate.IndexOfAny(new char[] { '[', ']' });
                                if (idx == -1)
                                    return false;

                                Int32 /* number of levels */ n = Int32.Parse(orderBookEntryListUpdate.Substring(0, idx));

                                char c3 = orderBookEntryListUpdate[idx];

                                orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(idx + 1);

                                // The remainder must be the whole limit list wrapped in one pair
                                // of parentheses, with nothing after the closing one.
                                if (orderBookEntryListUpdate.Length < 2 ||
                                    orderBookEntryListUpdate[0] != '(' ||
                                    orderBookEntryListUpdate[orderBookEntryListUpdate.Length - 1] != ')')
                                    return false;

                                orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(1, orderBookEntryListUpdate.Length - 2);

                                List<OrderBookEntryExt> orderBookEntries = new List<OrderBookEntryExt>();

                                // Each comma-separated limit must be "price x size" with both
                                // halves present. An empty list "()" yields one empty token and so
                                // fails, as does any limit with a missing half.
                                string[] tokens1 = orderBookEntryListUpdate.Split(',');
                                foreach (string limit in tokens1)
                                {
                                    string[] tokens2 = limit.Split('x');
                                    if (tokens2.Length == 2 && tokens2[0].Length > 0 && tokens2[1].Length > 0)
                                    {
                                        double price = double.Parse(tokens2[0], feedOSCultureInfo);
                                        double size = double.Parse(tokens2[1], feedOSCultureInfo);
                                  
                                        orderBookEntries.Add(new OrderBookEntryExt(price, size, -1));
                                    }
                                    else
                                        return false;
                                }

                                // The refresh object is written only after the whole list has
                                // parsed, so a failure part way through leaves it unchanged.
                                if (bidOrAsk == "Bid")
                                {
                                    orderBookRefresh.BidStartLevel = startLevel;
                                    orderBookRefresh.IsBidEndReached = c3 == ']';
                                    orderBookRefresh.BidLimits = orderBookEntries;
                                }
                                else if (bidOrAsk == "Ask")
                                {
                                    orderBookRefresh.AskStartLevel = startLevel;
                                    orderBookRefresh.IsAskEndReached = c3 == ']';
                                    orderBookRefresh.AskLimits = orderBookEntries;
                                }

                                return true;
                            }
                            else if (c == ']')
                            {
                                // The "Bid]n]" form means an empty side: n becomes the side's
                                // start level, with no limits, and the end is reached.
                                orderBookEntryListUpdate = orderBookEntryListUpdate.Substring(1);

                                // The level runs up to the next ']'; without one the method
                                // returns false and the object is left as it was.
                                int idx = orderBookEntryListUpdate.IndexOf(']');
                                if (idx != -1)
                                {
                                    Int32 endLevel = Int32.Parse(orderBookEntryListUpdate.Substring(0, idx));

                                    if (bidOrAsk == "Bid")
                                    {
                                        orderBookRefresh.BidStartLevel = endLevel;
                                        orderBookRefresh.IsBidEndReached = true;
                                        orderBookRefresh.BidLimits = new List<OrderBookEntryExt>();
                                    }
                                    else if (bidOrAsk == "Ask")
                                    {
                                        orderBookRefresh.AskStartLevel = endLevel;
                                        orderBookRefresh.IsAskEndReached = true;
                                        orderBookRefresh.AskLimits = new List<OrderBookEntryExt>();
                                    }

                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Int32.Parse, double.Parse or a null string land here and are
                // reported as false.
                System.Console.WriteLine("OrderBookRefreshSetFromString: " + ex.Message);
            }


            return false;
        }


        /// <summary>
        /// Uses the same grammar as OrderBookRefreshSetFromString, but writes the side's start
        /// level, end flag and limits to ref arguments instead of an OrderBookRefresh. The Bid or
        /// Ask prefix is checked but not reported, so the caller must know which side it passed.
        /// </summary>
        public static bool OrderBookRefreshLimitsEvent(string                              refresh, 
                                                       ref bool                            isEndReached, 
                                                       ref int                             startLevel, 
                                                       ref List<OrderBookEntryExt>         limits)
        {
            try
            {
                if (refresh.Length >= 3)
                {
                    string bidOrAsk = refresh.Substring(0, 3);

                    if (bidOrAsk == "Bid" || bidOrAsk == "Ask")
                    {
                        refresh = refresh.Substring(3);

                        if (refresh.Length >= 1)
                        {
                            char c = refresh[0];

                            if (c == '[')
                            {
                                refresh = refresh.Substring(1);

                                int idx = refresh.IndexOf(',');
                                if (idx == -1)
                                    return false;

                                int startLevel_ = Int32.Parse(refresh.Substring(0, idx));

                                refresh = refresh.Substring(idx + 1);

                                idx = refresh.IndexOfAny(new char[] { '[', ']' });
                                if (idx == -1)
                                    return false;

                                Int32 /* number of levels */ n = Int32.Parse(refresh.Substring(0, idx));

                                char c3 = refresh[idx];

                                refresh = refresh.Substring(idx + 1);

                                if (refresh.Length < 2 ||
                                    refresh[0] != '(' ||
                                    refresh[refresh.Length - 1] != ')')
                                    return false;

                                refresh = refresh.Substring(1, refresh.Length - 2);

                                List<OrderBookEntryExt> orderBookEntries = new List<OrderBookEntryExt>();

                                string[] tokens1 = refresh.Split(',');
                                foreach (string limit in tokens1)
                                {
                                    string[] tokens2 = limit.Split('x');
                                    if (tokens2.Length == 2 && tokens2[0].Length > 0 && tokens2[1].Length > 0)
                                    {
                                        double price = double.Parse(tokens2[0], feedOSCultureInfo);
                                        double size = double.Parse(tokens2[1], feedOSCultureInfo);

                                        orderBookEntries.Add(new OrderBookEntryExt(price, size, -1));
                                    }
                                    else
                                        return false;
                                }

                                // The ref arguments are assigned together only after every limit
                                // has parsed; on any false return they keep the caller's values.
                                startLevel = startLevel_;
                                isEndReached = c3 == ']';
                                limits = orderBookEntries;

                                return true;
                            }
                            else if (c == ']')
                            {

                                refresh = refresh.Substring(1);

                                int idx = refresh.IndexOf(']');
                                if (idx != -1)
                                {
                                    // For "Ask]5]" the start level becomes 5, the end is reached
                                    // and the limits list is empty but not null.
                                    startLevel = Int32.Parse(refresh.Substring(0, idx));
                                    isEndReached = true;
                                    limits = new List<OrderBookEntryExt>();
	                                return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("OrderBookRefreshSetFromString: " + ex.Message);
            }


            return false;
        }


        /// <summary>
        /// Builds a full OrderBookRefresh from a 7-column line, with the bid side in column 5 and
        /// the ask side in column 6. Each column is either empty or a side string for
        /// OrderBookRefreshLimitsEvent, and the result replaces orderBookRefresh only when both
        /// sides are accepted.
        /// </summary>
        public static bool OrderBookRefreshEvent(System.DateTime    serverDateTime, 
                                                 System.DateTime    marketDateTime, 
                                                 string[]           columns, 
                                                 ref OrderBookRefresh orderBookRefresh)
        {
            try
            {
                if (columns.Length == 7)
                {
                    // Defaults for a side whose column is empty: start level 0, end not reached,
                    // and null limits (not an empty list).
                    bool isBidEndReached = false;
                    int bidStartLevel = 0;
                    List<OrderBookEntryExt> bidLimits = null;
                    bool isAskEndReached = false;
                    int askStartLevel = 0;
                    List<OrderBookEntryExt> askLimits = null;

                    // The prefix test pins each column to its side, so "Ask..." in column 5 is
                    // rejected; Length > 3 also rules out a bare "Bid".
                    if ((columns[5].Length == 0 || (columns[5].Length > 3 && columns[5].Substring(0, 3) == "Bid" && OrderBookRefreshLimitsEvent(columns[5], ref isBidEndReached, ref bidStartLevel, ref bidLimits))))
                    {
                        if ((columns[6].Length == 0 || (columns[6].Length > 3 && columns[6].Substring(0, 3) == "Ask" && OrderBookRefreshLimitsEvent(columns[6], ref isAskEndReached, ref askStartLevel, ref askLimits))))
                        {
                            orderBookRefresh = new OrderBookRefresh(serverDateTime, marketDateTime, 
                                                                    isBidEndReached, bidStartLevel, bidLimits,
                                                                    isAskEndReached, askStartLevel, askLimits );

                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ProcessORevent: " + ex.Message);
            }

            return false;
        }


        /// <summary>
        /// Parses a 9-column delta line: the action name in column 5, the side as a byte in column
        /// 6, the price in column 7 and the size in column 8.
        /// </summary>
        public static bool OrderBookDeltaRefreshEvent(string[] columns, ref OrderBookDeltaRefresh orderBookDeltaRefresh)
        {
            try
            {
                if (columns.Length == 9)
                {
                    string actionCStr = columns[5];
                    string bidOrAskCStr = columns[6];
                    string priceCStr = columns[7];
                    string sizeCStr = columns[8];

                    // The action text is prefixed with "OrderBookDeltaAction_" to form an enum
                    // member name. IsDefined matches names case-sensitively, so only an exact-case
                    // name gets past it, and an unknown action returns false without logging.
                    if (Enum.IsDefined(typeof(OrderBookDeltaAction), "OrderBookDeltaAction_" + actionCStr))
                    {
                        OrderBookDeltaAction action = (OrderBookDeltaAction)Enum.Parse(typeof(OrderBookDeltaAction), "OrderBookDeltaAction_" + actionCStr, true);

                        // Byte.Parse throws on text that is not a number or lies outside 0 to 255;
                        // the catch logs it and returns false.
                        Byte bidOrAsk = Byte.Parse(bidOrAskCStr);

                        double price = Double.Parse(priceCStr, feedOSCultureInfo);
                        double size = Double.Parse(sizeCStr, feedOSCultureInfo);

                        // orderBookDeltaRefresh is replaced only when all four fields have parsed.
                        orderBookDeltaRefresh = new OrderBookDeltaRefresh(action, bidOrAsk, price, size);

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ProcessODevent: " + ex.Message);
            }
            
            return false;
        }

        /// <summary>
        /// Reads the visible depth from column 5 of a line that must have exactly 6 columns.
        /// </summary>
        public static bool OrderBookMaxVisibleDepthEvent(System.DateTime    serverDateTime, 
                                                        System.DateTime     marketDateTime, 
                                                        UInt32              instrumentCode, 
                                                        string[]            columns, 
                                                        ref int              maxVisibleDepth)
        {
            try
            {
                if (columns.Length == 6)
                {
                    string maxVisibleDepthCStr = columns[5];

                    // maxVisibleDepth goes straight to TryParse as its out argument, so a
                    // non-numeric column overwrites it with 0 while false is returned; a wrong
                    // column count leaves it untouched.
                    if (Int32.TryParse(maxVisibleDepthCStr, out maxVisibleDepth))
                        return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ProcessOVevent: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Validates a signal line without producing a value; offset moves every column one place
        /// right when the line carries a receive time.
        /// </summary>
        public static bool SignalEvent(System.DateTime serverDateTime, 
                                       System.DateTime marketDateTime, 
                                       UInt32 instrumentCode, 
                                       string[] columns, 
                                       bool recvTimeIsPresent)
        {
            UInt32 offset = 0;
            if (recvTimeIsPresent)
                offset = 1;

            // With exactly 6 columns (7 with the receive time), column 4 (or 5) must read OPEN or
            // CLOSE, and the column after it must be "*" or a float number.
            if (columns.Length == 6 + offset)
            {
                string signalCStr = columns[4 + offset];

                if (signalCStr != "OPEN" && signalCStr != "CLOSE")
                {
                    return false;
                }

                string lastPriceCStr = columns[5 + offset];

                // "*" means no last price. Anything else must parse under NumberStyles.Float,
                // which allows a sign, decimal point and exponent but no thousands separators; the
                // parsed value is only checked, not kept.
                if (lastPriceCStr != "*")
                {
                    try
                    {
                        var style = System.Globalization.NumberStyles.Float;
                        Double.Parse(lastPriceCStr, style, feedOSCultureInfo);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("SignalEvent: parsing the last price.");
                        Console.WriteLine(ex.StackTrace);
                        
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Parses a trade and quote line into a QuotationTradeEventExt. Starting at column 4 (5
        /// with a receive time), the columns are last price, last quantity, bid price, bid size,
        /// ask price and ask size; extra trailing columns are ignored.
        /// </summary>
        public static bool TradeEvent(System.DateTime serverDateTime, 
                                      System.DateTime marketDateTime, 
                                      out QuotationTradeEventExt quotationTradeEventExt, 
                                      string[] columns, 
                                      bool recvTimeIsPresent)
        {
            UInt32 offset = 0;
            if (recvTimeIsPresent)
                offset = 1;

            // Set first, so every false return leaves null in the out parameter.
            quotationTradeEventExt = null;

            if (columns.Length >= 10 + offset)
            {
                string lastPriceCStr = columns[4 + offset];
                string lastTradeQtyCStr = columns[5 + offset];

                string bidPriceCStr = columns[6 + offset];
                string bidSizeCStr = columns[7 + offset];

                string askPriceCStr = columns[8 + offset];
                string askSizeCStr = columns[9 + offset];

                // Boxed values where null stands for a field absent from the line.
                ValueType lastPrice = null;
                ValueType lastTradeQty = null;
                OrderBookEntryExt topBid = null;
                OrderBookEntryExt topAsk = null;

                // "*" means no trade. The quantity is read only when a last price is present, so a
                // quantity next to "*" is ignored.
                if (lastPriceCStr != "*")
                {
                    var style = System.Globalization.NumberStyles.Float;
                    double price;
                    if (Double.TryParse(lastPriceCStr, style, feedOSCultureInfo, out price))
                    {
                        lastPrice = price;
                    }
                    else
                    {
                        return false;
                    }

                    if (lastTradeQtyCStr != "*")
                    {
                        double volume;
                        if (Double.TryParse(lastTradeQtyCStr, style, feedOSCultureInfo, out volume))
                        {
                            lastTradeQty = volume;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // A bid or ask price of "*" or "!" means no top entry on that side; otherwise both
                // the price and its size must parse. Example: bid columns "10.5","100" with ask
                // columns "*","*" give a top bid of 10.5 x 100 and a null top ask.
                if ( (bidPriceCStr != "*" && bidPriceCStr != "!") || 
                     (askPriceCStr != "*" && askPriceCStr != "!") )
                {
                    if (bidPriceCStr != "*" && bidPriceCStr != "!")
                    {
                        var style = System.Globalization.NumberStyles.Float;
                        double bidPrice, bidSize;
                        if (Double.TryParse(bidPriceCStr, style, feedOSCultureInfo, out bidPrice) &&
                            Double.TryParse(bidSizeCStr, style, feedOSCultureInfo, out bidSize))
                        {
                            topBid = new OrderBookEntryExt(bidPrice, bidSize, -1);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (askPriceCStr != "*" && askPriceCStr != "!")
                    {
                        var style = System.Globalization.NumberStyles.Float;
                        double askPrice, askSize;
                        if (Double.TryParse(askPriceCStr, style, feedOSCultureInfo, out askPrice) &&
                            Double.TryParse(askSizeCStr, style, feedOSCultureInfo, out askSize))
                        {
                            topAsk = new OrderBookEntryExt(askPrice, askSize, -1);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Fields this line does not carry are passed as null.
                quotationTradeEventExt = new QuotationTradeEventExt(topBid, topAsk, null, lastTradeQty, lastPrice, null, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks a values-update line: every column from index 5 on must be exactly "name=value",
        /// with both sides non-empty.
        /// </summary>
        public static bool ValuesUpdateEvent(System.DateTime serverDateTime, 
                                             System.DateTime marketDateTime, 
                                             UInt32 instrumentCode, 
                                             string[] columns, 
                                             bool recvTimeIsPresent)
        {
            // Exactly 5 columns pass with nothing to check; fewer fail.
            if (columns.Length < 5)
            {
                return false;
            }

            for(UInt32 i = 5; i < columns.Length; ++i)
            {
                string valueCStr = columns[i];

                string[] tokens = valueCStr.Split('=');
                // "a=b=c" splits into three tokens and fails, as do "a=", "=b" and a column
                // without '='.
                if (!(tokens.Length == 2 && tokens[0].Length > 0 && tokens[1].Length > 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Bit position at which Instrument places the market part of a packed code; the local part
        /// fills the 21 bits below it.
        /// </summary>
        private static readonly int INSTRUMENT_CODE_MARKET_POS = 21;

        /// <summary>
        /// Loads a tab-separated referential file into a fresh dictionary keyed by instrument code;
        /// the caller's dictionary is replaced only when every line parses.
        /// </summary>
        public static bool Referential(string referentialFilename, 
                                       ref SortedDictionary<UInt32, InstrumentCharacteristics> instrumentCharacteristicsDict)
        {
            SortedDictionary<UInt32, InstrumentCharacteristics> instrumentCharacteristicsDict_ = 
                new SortedDictionary<UInt32, InstrumentCharacteristics>();
            
            try
            {
                using (StreamReader sr = new StreamReader(referentialFilename))
                {
                    string line = sr.ReadLine();
                    UInt32 lineNum = 0;

                    // An empty file skips the loop and succeeds with an empty dictionary.
                    if (line != null)
                    {
                        // Skipping header.
                        if (line == referentialHeader)
                        {
                            ++lineNum;
                            line = sr.ReadLine();
                            // A file that holds only the header line is treated as a failure.
                            if (line == null)
                                return false;
                        }

                        do
                        {
                            ++lineNum;
                            // Every row after the optional header must pass
                            // InstrumentCharacteritics. One bad row ends the read with false and
                            // leaves the ref argument unchanged, and the using block still closes
                            // the reader.
                            var tokens = line.Split('\t');

                            InstrumentCharacteristics instrumentCharacteristics = null;
                            if (Parse.InstrumentCharacteritics(tokens, ref instrumentCharacteristics))
                            {
                                // Dictionary.Add throws on a duplicate code; the catch below logs
                                // it and the whole read fails.
                                if (instrumentCharacteristics != null)
                                    instrumentCharacteristicsDict_.Add(instrumentCharacteristics.InstrumentCode, instrumentCharacteristics);
                            }
                            else
                                return false;

                        }
                        while ((line = sr.ReadLine()) != null); 
                    }
                }

                instrumentCharacteristicsDict = instrumentCharacteristicsDict_;

                return true;
            }
            catch (Exception ex)
            {
                // Open or read errors, such as a missing file, end here with the ref argument
                // unchanged.
                System.Console.WriteLine("The file \"" + referentialFilename + "\" could not be read:");
                System.Console.WriteLine(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Reads a mapping file of space separated lines into a SortedList. 
        /// </summary>
        /// <returns>
        /// The mapping from the first column to the code in the third column.
        /// </returns>
        public static SortedList<string, uint> Mapping(string filename)
        {
            // Never null: on a read error the method returns whatever pairs were added before it.
            SortedList<string, uint> extension2CustomerCodeMapping = new SortedList<string, uint>();

            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {
                    string line;
                    uint lineNum = 0;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Splitting on a single space means doubled spaces produce empty tokens
                        // and the line is rejected; the middle token must be present but is only
                        // printed.
                        var tokens = line.Split(' ');

                        if (tokens.Length == 3 &&
                            tokens[0].Length > 0 &&
                            tokens[1].Length > 0 &&
                            tokens[2].Length > 0)
                        {
                            try
                            {
                                // Per-line errors are caught here, so one bad line does not stop
                                // the file. These include a non-numeric or negative code and a
                                // repeated first column, which SortedList.Add rejects so that the
                                // first occurrence stays.
                                uint customerCode = UInt32.Parse(tokens[2]);
                                extension2CustomerCodeMapping.Add(tokens[0], customerCode);
                                Console.WriteLine("line " + lineNum + ": " + tokens[0] + ", " + tokens[1] + ", " + customerCode);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("CreateMapping: Error at line " + lineNum + " parsing the instrument code.");
                                Console.WriteLine(ex.Message);
                            }
                        }
                        else
                        {
                            Console.WriteLine("CreateMapping: Error at line " + lineNum + ".");
                        }

                        // Line numbers in the messages count from 0.
                        ++lineNum;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("The file \"" + filename + "\" could not be read:");
                Console.WriteLine(ex.Message);
            }

            return extension2CustomerCodeMapping;
        }
    }
}
