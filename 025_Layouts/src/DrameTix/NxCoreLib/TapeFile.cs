using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using Interop.RectRecord;
using Layouts.Message148;
using Layouts.Record316;
using NativeCallbacks;
using NativeCoreImports;
using NativeHeaderRecords;
using NativeOrderRecords;
using NativeQuoteRecords;

namespace DrameTix.NxCoreLib
{
    /// <summary>
    /// A tape file of the NxCore feed, played by the native library through NativeApi, the
    /// imports of the 64-bit library (the platform runs in 64-bit processes). Play hands the
    /// tape's status messages, and the trades and quotes that the options choose, to the
    /// receiver on the caller's thread, and returns when the tape ends or Stop is called.
    /// </summary>
    public class TapeFile
    {
        // The message types (MessageBlock.Count) handed on.
        private const uint StatusMessage = 0;
        private const uint TradeMessage = 1;
        private const uint QuoteMessage = 2;

        // What the callback returns to the library: go on, or end the tape.
        private const int Continue = 0;
        private const int StopTape = 1;

        // What sNxCoreProcessTape returns when it can't open the tape (0 when it has played it).
        private const int TapeNotOpened = -1;

        private readonly string fileName;

        private volatile bool stopping;

        public TapeFile(string fileName)
        {
            this.fileName = fileName;
        }

        public void Play(IMessageReceiver receiver, PlaybackOptions options)
        {
            HashSet<string> symbols = options.Symbols == null ? null : new HashSet<string>(options.Symbols);
            ExceptionDispatchInfo error = null;
            this.stopping = false;
            MessageCallback callback = delegate (IntPtr pSys, IntPtr pMsg)
            {
                try
                {
                    Dispatch(receiver, options, symbols, pSys, pMsg);
                }
                catch (Exception ex)
                {
                    // An exception can't pass through the library's frames: it ends the tape,
                    // and Play throws it.
                    error = ExceptionDispatchInfo.Capture(ex);
                    return StopTape;
                }
                return this.stopping ? StopTape : Continue;
            };
            int result = NativeApi.sNxCoreProcessTape(this.fileName, null, 0, 0, callback);
            // The library holds the callback until it returns.
            GC.KeepAlive(callback);
            error?.Throw();
            if (result == TapeNotOpened)
                throw new FileNotFoundException("Cannot open the tape file " + this.fileName, this.fileName);
            if (result < 0)
                throw new IOException("Cannot read the tape file " + this.fileName + " (error " + result + ")");
        }

        /// <summary>
        /// Ends the tape that Play is playing, at its next message.
        /// </summary>
        public void Stop()
        {
            this.stopping = true;
        }

        /// <summary>
        /// 025's layouts name few of the library's fields by their meaning. The ones read here
        /// (as the stand-in in stubs/NxCoreAPI writes them): the system's date (RectRecord2: year
        /// in Type, month in Mode, day in Level) and time (HeaderRecord: the millisecond of the
        /// day in Magic); the message's symbol, a string whose text starts at the NodeInfo's last
        /// field; a trade's Price and Quantity, with its price type in Details.TypeCode; a quote's
        /// BidPrice, BidDepth, AskPrice and AskDepth, with its price type in Symbol.Red.
        /// </summary>
        private static unsafe void Dispatch(IMessageReceiver receiver, PlaybackOptions options, HashSet<string> symbols, IntPtr pSys, IntPtr pMsg)
        {
            RecordBlock* system = (RecordBlock*)pSys;
            MessageBlock* message = (MessageBlock*)pMsg;
            DateTime datetime = ToDateTime(system->Rect, system->Header);
            uint type = message->Count;
            if (type == StatusMessage)
            {
                receiver.OnStatus(datetime);
                return;
            }
            if (!(type == TradeMessage && options.Trades || type == QuoteMessage && options.Quotes))
                return;
            TimeSpan time = datetime.TimeOfDay;
            if (options.BeginTime.HasValue && time < options.BeginTime.Value || options.EndTime.HasValue && time > options.EndTime.Value)
                return;
            string symbol = new string(&message->Header.Node->Kind);
            if (symbols != null && !symbols.Contains(symbol))
                return;
            if (type == TradeMessage)
            {
                OrderRecord trade = message->Union.Detail;
                receiver.OnTrade(symbol, datetime, NativeApi.sNxCorePriceToDouble((int)trade.Price, trade.Details.TypeCode), trade.Quantity);
                return;
            }
            QuoteSnapshot quote = message->Union.Header;
            receiver.OnQuote(symbol, datetime, NativeApi.sNxCorePriceToDouble(quote.BidPrice, quote.Symbol.Red), quote.BidDepth, NativeApi.sNxCorePriceToDouble(quote.AskPrice, quote.Symbol.Red), quote.AskDepth);
        }

        private static DateTime ToDateTime(RectRecord2 date, HeaderRecord time)
        {
            return new DateTime(date.Type, date.Mode, date.Level).AddMilliseconds(time.Magic);
        }
    }
}
