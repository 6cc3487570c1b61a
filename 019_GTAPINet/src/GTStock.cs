/*
 * Wraps one native stock handle, m_hStock, and forwards every order, cancel, quote and
 * callback-registration call to native functions with that handle as the first argument. Data that
 * comes back as native pointers is copied into managed structures with Marshal.PtrToStructure. The
 * open-position copy is followed by handing its pointer to gtFreePosition32, while the stock,
 * level 1, level 2 and print pointers are copied with no release call here. Each callback follows
 * one pattern: a protected virtual default returning 0, a public delegate type, a Hook overload
 * taking a delegate, a parameterless Hook that binds the virtual method, an Unhook that registers
 * null, and a protected field holding the last registered delegate. Every registration reaches the
 * same native entry point, gtSetStockCallBack, through one extern declaration per delegate type.
 */
using System;
using System.Runtime.InteropServices;

namespace GTAPINet
{
    /// <summary>
    /// Instances are built around a handle that already exists, and nothing in this class opens or
    /// closes it, so the handle's lifetime is governed by whoever supplied it.
    /// </summary>
    public class GTStock
    {
        #region Constants

        /// <summary>
        /// Message ids passed as nID to gtSetStockCallBack. Each Hook/Unhook trio pairs one of
        /// these ids with one delegate type, so changing a value here changes which native event
        /// that trio's handler is registered for.
        /// </summary>
        public const  int GTAPI_MSG_STOCK_0 =                  2000;
        public const  int GTAPI_MSG_STOCK_OnExecMsgErrMsg =    2021;
        public const  int GTAPI_MSG_STOCK_OnExecMsgOpenPosition = 2022;
        public const int GTAPI_MSG_STOCK_OnExecMsgTrade =       2023;
        public const  int GTAPI_MSG_STOCK_OnExecMsgCancel =    2027;
        public const  int GTAPI_MSG_STOCK_OnExecMsgPending =   2024;
        public const  int GTAPI_MSG_STOCK_OnExecMsgSending =   2025;
        public const  int GTAPI_MSG_STOCK_OnExecMsgReject  =   2028;
        public const  int GTAPI_MSG_STOCK_OnExecMsgRejectCancel = 2030;
        public const  int GTAPI_MSG_STOCK_OnSendingOrder  =    2020;
        public const  int GTAPI_MSG_STOCK_OnGotQuoteLevel1 =   2051;
        public const  int GTAPI_MSG_STOCK_OnGotQuotePrint  =   2052;
        public const  int GTAPI_MSG_STOCK_OnGotQuoteLevel2 =   2041;
        public const int GTAPI_MSG_STOCK_OnBestBidPriceChanged = 2081;
        public const int GTAPI_MSG_STOCK_OnBestAskPriceChanged = 2082;

        #endregion

        /// <summary>
        /// Native handle that every call forwards. It is set in the constructor and not reassigned
        /// anywhere in this class, so an instance stays bound to one stock.
        /// </summary>
        protected UInt32 m_hStock;

        /// <summary>
        /// Stores the handle as given, without validation. A zero or stale handle is not rejected
        /// here; it simply reaches every native call unchanged.
        /// </summary>
        public GTStock(UInt32  hStock)
        {
            m_hStock = hStock;
        }

        /// <summary>
        /// Lets a GTStock be passed wherever a raw handle is expected. The field is read directly,
        /// so converting a null GTStock throws NullReferenceException instead of yielding a handle.
        /// </summary>
        public static implicit operator UInt32(GTStock stock)
        {
            return stock.m_hStock;  
        }

        public GTSession.GTStock32  GetStock32()
        {
            // PtrToStructure builds a new managed value from the native memory, so the result is a
            // snapshot and won't follow later native changes.
            return (GTSession.GTStock32)Marshal.PtrToStructure(GTSession.gtGetStock32(m_hStock), typeof(GTSession.GTStock32));
        }

        public GTSession.GTOpenPosition32 GetOpenPosition32()
        {
            // The native pointer is kept in a local because it is needed twice: once to copy from
            // and once to release.
            IntPtr ptr = GTSession.gtGetStockOpenPosition32(m_hStock);
            // Copy before release: the structure is fully copied into pos before FreePosition32
            // runs, so the returned value doesn't depend on memory already handed back to
            // gtFreePosition32.
            GTSession.GTOpenPosition32 pos = (GTSession.GTOpenPosition32)Marshal.PtrToStructure(ptr, typeof(GTSession.GTOpenPosition32));
            FreePosition32(ptr);
            return  pos;
        }

        /// <summary>
        /// Passes both the handle and the pointer, tying the release to the stock that produced it.
        /// It is private because, in this class, only GetOpenPosition32 obtains such pointers.
        /// </summary>
        private void FreePosition32(IntPtr ptr)
        {
            GTSession.gtFreePosition32(m_hStock, ptr);
        }

        /// <summary>
        /// Buy, Bid, Sell and Ask share this shape. Shares, price and a method code go straight to
        /// the native call, and its Int32 status comes back unchanged, with no check on sign or
        /// range here.
        /// </summary>
        public Int32 Buy(Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtBuy(m_hStock,nShares,dblPrice,method);
        }

        public Int32 Bid(Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtBid( m_hStock,nShares,dblPrice,method);
        }

        public Int32 Sell(Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtSell( m_hStock, nShares,dblPrice,method);
        }

        public Int32 Ask(Int32 nShares, Double  dblPrice, UInt32  method)
        {
            return GTSession.gtAsk( m_hStock,nShares,dblPrice,method);
        }

        /// <summary>
        /// The Direct variants take no method code; otherwise they forward the same way and return
        /// the native status as is.
        /// </summary>
        public Int32 BuyDirect(Int32  nShares, Double dblPrice)
        {
            return GTSession.gtBuyDirect( m_hStock, nShares,dblPrice);
        }

        public Int32 SellDirect(Int32 nShares, Double dblPrice)
        {
            return GTSession.gtSellDirect( m_hStock, nShares,dblPrice);
        }

        /// <summary>
        /// Cancels across the whole stock. CancelMethod and CancelSide narrow the native cancel by
        /// method code or by side character.
        /// </summary>
        public Int32 CancelAll()
        {
            return GTSession.gtCancelStockAll(m_hStock);
        }

        public Int32 CancelMethod(UInt32 method)
        {
            return GTSession.gtCancelStockMethod(m_hStock, method);
        }

        /// <summary>
        /// String overload of CancelMethod: it converts the text before making the same kind of
        /// cancel request as the UInt32 overload.
        /// </summary>
        public Int32 CancelMethod(String method)
        {
			unsafe
			{
				// makemmid converts the string inside the unsafe block, and its result goes to
				// gtCancelStockMethod in place of a numeric method code.
				return GTSession.gtCancelStockMethod(m_hStock, GTSession.makemmid(method));
			}
        }

        /// <summary>
        /// The side character is passed through without any check on which characters are accepted.
        /// </summary>
        public Int32 CancelSide(Char chSide)
        {
            return GTSession.gtCancelStockSide(m_hStock, chSide);
        }

        /// <summary>
        /// Order-object overloads take a caller-supplied GTOrder32 in addition to the usual
        /// arguments and call the gtOrder-prefixed native functions, returning their status
        /// unchanged.
        /// </summary>
        public Int32 Buy(GTSession.GTOrder32 pOrder32, Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtOrderBuy(m_hStock, pOrder32, nShares, dblPrice, method);
        }

        public Int32 Bid(GTSession.GTOrder32 pOrder32, Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtOrderBid(m_hStock, pOrder32, nShares, dblPrice, method);
        }

        public Int32 Sell(GTSession.GTOrder32 pOrder32, Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtOrderSell(m_hStock, pOrder32, nShares, dblPrice, method);
        }

        public Int32 Ask(GTSession.GTOrder32 pOrder32, Int32 nShares, Double dblPrice, UInt32 method)
        {
            return GTSession.gtOrderAsk(m_hStock, pOrder32, nShares, dblPrice, method);
        }

        /// <summary>
        /// Direct order-object variants mirror BuyDirect and SellDirect, with the GTOrder32 added
        /// and no method code.
        /// </summary>
        public Int32 BuyDirect(GTSession.GTOrder32 pOrder32, Int32 nShares, Double dblPrice)
        {
            return GTSession.gtOrderBuyDirect(m_hStock, pOrder32, nShares, dblPrice);
        }

        public Int32 SellDirect(GTSession.GTOrder32  pOrder32, Int32 nShares, Double dblPrice)
        {
            return GTSession.gtOrderSellDirect(m_hStock, pOrder32, nShares, dblPrice);
        }

        /// <summary>
        /// The result of gtInitOrder is discarded, so this wrapper gives the caller no indication
        /// of success or failure.
        /// </summary>
        public void InitOrder(GTSession.GTOrder32 pOrder32)
        {
            GTSession.gtInitOrder(m_hStock, pOrder32);
        }

        /// <summary>
        /// Only the handle and the order object are passed. No share count, price or method code
        /// goes with them, so those must already be held in pOrder32 or known to the native side.
        /// </summary>
        public Int32 PlaceOrder(GTSession.GTOrder32 pOrder32)
        {
            return GTSession.gtPlaceOrder(m_hStock, pOrder32);
        }


        public GTSession.GTLevel132 GetLevel132()
        {
            // Unlike GetOpenPosition32, no release call follows this copy; the pointer is only
            // read.
            IntPtr ptr = GTSession.gtGetLevel132(m_hStock);
            return (GTSession.GTLevel132)Marshal.PtrToStructure(ptr, typeof(GTSession.GTLevel132));
        }

        /// <summary>
        /// Returns the native count as is. The bid and ask sides are counted by separate calls.
        /// </summary>
        public Int32 GetBidLevel2Count()
        {
            return  GTSession.gtGetBidLevel2Count(m_hStock);
        }

        public Int32 GetAskLevel2Count()
        {
            return GTSession.gtGetAskLevel2Count(m_hStock);
        }

        public GTSession.GTLevel232 GetBidLevel2Item(Int32 nItem)
        {
            // nItem goes to the native call without any range check against GetBidLevel2Count. The
            // returned item is copied into a fresh managed value.
            return (GTSession.GTLevel232)Marshal.PtrToStructure(GTSession.gtGetBidLevel2Item(m_hStock, nItem), typeof(GTSession.GTLevel232));
        }

        public GTSession.GTLevel232 GetAskLevel2Item(Int32 nItem)
        {
            // Same as the bid side: an unchecked index, and a managed copy of the native ask item.
            return (GTSession.GTLevel232)Marshal.PtrToStructure(GTSession.gtGetAskLevel2Item(m_hStock, nItem), typeof(GTSession.GTLevel232));
        }

        /// <summary>
        /// Starts a walk over the stock's trades. The returned UInt32 is what GetNextTrade32 takes
        /// back as dwPos, and the caller's GTTrade32 is handed to the native call alongside the
        /// handle.
        /// </summary>
        public UInt32 GetFirstTrade32(GTSession.GTTrade32  pTrade32)
        {
            return GTSession.gtGetStockFirstTrade32(m_hStock, pTrade32);
        }

        /// <summary>
        /// Pass the value returned by the previous First or Next call as dwPos. The value that ends
        /// the walk is decided by the native side and is not checked here.
        /// </summary>
        public UInt32 GetNextTrade32(UInt32 dwPos, GTSession.GTTrade32 pTrade32)
        {
            return GTSession.gtGetStockNextTrade32(m_hStock, dwPos, pTrade32);
        }

        /// <summary>
        /// Pending orders are walked the same way as trades: the first call yields a position, and
        /// each result is fed to GetNextPending32.
        /// </summary>
        public UInt32 GetFirstPending32(GTSession.GTPending32  pPending32)
        {
            return GTSession.gtGetStockFirstPending32(m_hStock, pPending32);
        }

        /// <summary>
        /// dwPos must come from the preceding GetFirstPending32 or GetNextPending32 call on this
        /// same stock.
        /// </summary>
        public UInt32 GetNextPending32(UInt32 dwPos, GTSession.GTPending32 pPending32)
        {
            return GTSession.gtGetStockNextPending32(m_hStock, dwPos, pPending32);
        }

        /// <summary>
        /// Print items are copied in the same way as level 2 items, with nItem unchecked against
        /// GetPrintCount.
        /// </summary>
        public GTSession.GTPrint32 GetPrintItem(Int32 nItem)
        {
            return (GTSession.GTPrint32) Marshal.PtrToStructure(GTSession.gtGetPrintItem(m_hStock, nItem), typeof(GTSession.GTPrint32)); 
        }

        public Int32 GetPrintCount()
        {
            return GTSession.gtGetPrintCount(m_hStock);
        }


        #region Callback

        /// <summary>
        /// Default handler bound by the parameterless HookExecMsgErrMsg. It returns 0 and does
        /// nothing else, so a subclass overrides it to act on error messages.
        /// </summary>
        protected virtual Int32 OnExecMsgErrMsg(UInt32 hStock, GTSession.GTErrMsg32 errmsg)
        {
            return 0;
        }

        /// <summary>
        /// LPStruct on the parameter means the native side passes a pointer, and the marshaler
        /// turns that pointer into the errmsg argument.
        /// </summary>
        public delegate Int32 PFNOnExecMsgErrMsg(UInt32 hStock,
					[MarshalAs(UnmanagedType.LPStruct)] GTSession.GTErrMsg32 errmsg);

        /// <summary>
        /// The delegate is stored in the field before it is registered so that it stays referenced.
        /// A delegate passed to native code only as a function pointer can otherwise be
        /// garbage-collected while the native side still calls it.
        /// </summary>
        public Int32 HookExecMsgErrMsg(PFNOnExecMsgErrMsg pfn)
        {
            m_pfnExecMsgErrMsg = pfn;
            return  gtSetStockCallBackExecMsgErrMsg(m_hStock, GTAPI_MSG_STOCK_OnExecMsgErrMsg, m_pfnExecMsgErrMsg);
        }

        /// <summary>
        /// Binds the virtual method, so an override in a subclass is what receives the callback.
        /// This replaces any delegate registered earlier through the other overload.
        /// </summary>
        public Int32 HookExecMsgErrMsg()
        {
            m_pfnExecMsgErrMsg = OnExecMsgErrMsg;
            return gtSetStockCallBackExecMsgErrMsg(m_hStock, GTAPI_MSG_STOCK_OnExecMsgErrMsg, m_pfnExecMsgErrMsg);
        }

        /// <summary>
        /// Clears the field and registers a null function pointer for the same id. Once the field
        /// is null, this object no longer keeps the earlier delegate alive.
        /// </summary>
        public Int32 UnhookExecMsgErrMsg()
        {
            m_pfnExecMsgErrMsg = null;
            return gtSetStockCallBackExecMsgErrMsg(m_hStock, GTAPI_MSG_STOCK_OnExecMsgErrMsg, m_pfnExecMsgErrMsg);
        }

        /// <summary>
        /// Holds whichever delegate was last registered for the error-message id.
        /// </summary>
        protected PFNOnExecMsgErrMsg  m_pfnExecMsgErrMsg;
        
        #region onExecMsgOpenPosition
        /// <summary>
        /// Default open-position handler; it returns 0 unless a subclass overrides it.
        /// </summary>
        protected virtual Int32 OnExecMsgOpenPosition(UInt32 hStock, GTSession.GTOpenPosition32 openposition)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgOpenPosition(UInt32 hStock,
            [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTOpenPosition32 openposition);

        /// <summary>
        /// Same keep-alive pattern as HookExecMsgErrMsg: the field is assigned before
        /// gtSetStockCallBack receives the delegate.
        /// </summary>
        public Int32 HookExecMsgOpenPosition(PFNOnExecMsgOpenPosition pfn)
        {
            m_pfnExecMsgOpenPosition = pfn;
            return gtSetStockCallBackExecMsgOpenPosition(m_hStock, GTAPI_MSG_STOCK_OnExecMsgOpenPosition, m_pfnExecMsgOpenPosition);
        }

        public Int32 HookExecMsgOpenPosition()
        {
            m_pfnExecMsgOpenPosition = OnExecMsgOpenPosition;
            return gtSetStockCallBackExecMsgOpenPosition(m_hStock, GTAPI_MSG_STOCK_OnExecMsgOpenPosition, m_pfnExecMsgOpenPosition);
        }

        /// <summary>
        /// Registers null under the open-position id after dropping the stored delegate.
        /// </summary>
        public Int32 UnhookExecMsgOpenPosition()
        {
            m_pfnExecMsgOpenPosition = null;
            return gtSetStockCallBackExecMsgOpenPosition(m_hStock, GTAPI_MSG_STOCK_OnExecMsgOpenPosition, m_pfnExecMsgOpenPosition);
        }

        /// <summary>
        /// Keeps the open-position delegate referenced for as long as it is registered.
        /// </summary>
        protected PFNOnExecMsgOpenPosition m_pfnExecMsgOpenPosition;

        #endregion

        #region OnExecMsgTrade
        /// <summary>
        /// Default trade handler, returning 0.
        /// </summary>
        protected virtual Int32 OnExecMsgTrade(UInt32 hStock, GTSession.GTTrade32 trade)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgTrade(UInt32 hStock, 
                [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTTrade32 trade);

        /// <summary>
        /// Calling either Hook overload again overwrites m_pfnExecMsgTrade and re-registers under
        /// the same id.
        /// </summary>
        public Int32 HookExecMsgTrade(PFNOnExecMsgTrade pfn)
        {
            m_pfnExecMsgTrade = pfn;
            return gtSetStockCallBackExecMsgTrade(m_hStock, GTAPI_MSG_STOCK_OnExecMsgTrade, m_pfnExecMsgTrade);
        }

        public Int32 HookExecMsgTrade()
        {
            m_pfnExecMsgTrade = OnExecMsgTrade;
            return gtSetStockCallBackExecMsgTrade(m_hStock, GTAPI_MSG_STOCK_OnExecMsgTrade, m_pfnExecMsgTrade);
        }

        public Int32 UnhookExecMsgTrade()
        {
            m_pfnExecMsgTrade = null;
            return gtSetStockCallBackExecMsgTrade(m_hStock, GTAPI_MSG_STOCK_OnExecMsgTrade, m_pfnExecMsgTrade);
        }

        /// <summary>
        /// Keeps the trade delegate referenced while native code may call it.
        /// </summary>
        protected PFNOnExecMsgTrade m_pfnExecMsgTrade;
        
        #endregion

        #region OnExecMsgCancel
        /// <summary>
        /// Default cancel handler, returning 0.
        /// </summary>
        protected virtual Int32 OnExecMsgCancel(UInt32 hStock, GTSession.GTCancel32 cancel)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgCancel(UInt32 hStock, 
                [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTCancel32 cancel);

        /// <summary>
        /// Stores the caller's delegate before registering it under the cancel id, as in the other
        /// trios.
        /// </summary>
        public Int32 HookExecMsgCancel(PFNOnExecMsgCancel pfn)
        {
            m_pfnExecMsgCancel = pfn;
            return gtSetStockCallBackExecMsgCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgCancel, m_pfnExecMsgCancel);
        }

        public Int32 HookExecMsgCancel()
        {
            m_pfnExecMsgCancel = OnExecMsgCancel;
            return gtSetStockCallBackExecMsgCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgCancel, m_pfnExecMsgCancel);
        }

        public Int32  UnhookExecMsgCancel()
        {
            m_pfnExecMsgCancel = null;
            return gtSetStockCallBackExecMsgCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgCancel, m_pfnExecMsgCancel);
        }

        /// <summary>
        /// Keeps the cancel delegate referenced while it is registered.
        /// </summary>
        protected PFNOnExecMsgCancel m_pfnExecMsgCancel;

        #endregion

        #region OnExecMsgPending
        /// <summary>
        /// Default pending handler, returning 0.
        /// </summary>
        protected virtual Int32 OnExecMsgPending(UInt32 hStock, GTSession.GTPending32 pending)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgPending(UInt32 hStock,
                [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTPending32 pending);

        /// <summary>
        /// Same store-then-register sequence, here under the pending id.
        /// </summary>
        public Int32 HookExecMsgPending(PFNOnExecMsgPending pfn)
        {
            m_pfnExecMsgPending = pfn;
            return gtSetStockCallBackExecMsgPending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgPending, m_pfnExecMsgPending);
        }

        public Int32 HookExecMsgPending()
        {
            m_pfnExecMsgPending = OnExecMsgPending;
            return gtSetStockCallBackExecMsgPending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgPending, m_pfnExecMsgPending);
        }

        public Int32 UnhookExecMsgPending()
        {
            m_pfnExecMsgPending = null;
            return gtSetStockCallBackExecMsgPending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgPending, m_pfnExecMsgPending);
        }

        /// <summary>
        /// Keeps the pending delegate referenced while it is registered.
        /// </summary>
        protected PFNOnExecMsgPending m_pfnExecMsgPending;

        #endregion

        #region OnExecMsgSending
        /// <summary>
        /// Receives the same GTSending32 type as OnSendingOrder, but it is registered under a
        /// different message id, so the two handlers are hooked independently.
        /// </summary>
        protected virtual Int32 OnExecMsgSending(UInt32 hStock, GTSession.GTSending32 sending)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgSending(UInt32 hStock,
          [MarshalAs(UnmanagedType.LPStruct)] GTSession.GTSending32 pending);

        /// <summary>
        /// Stores the delegate, then registers it under the sending id.
        /// </summary>
        public Int32 HookExecMsgSending(PFNOnExecMsgSending pfn)
        {
            m_pfnExecMsgSending = pfn;
            return gtSetStockCallBackExecMsgSending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgSending, m_pfnExecMsgSending);
        }

        public Int32 HookExecMsgSending()
        {
            m_pfnExecMsgSending = OnExecMsgSending;
            return gtSetStockCallBackExecMsgSending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgSending, m_pfnExecMsgSending);
        }

        public Int32 UnhookExecMsgSending()
        {
            m_pfnExecMsgSending = null;
            return gtSetStockCallBackExecMsgSending(m_hStock, GTAPI_MSG_STOCK_OnExecMsgSending, m_pfnExecMsgSending);
        }

        /// <summary>
        /// Keeps the sending delegate referenced while it is registered.
        /// </summary>
        protected PFNOnExecMsgSending m_pfnExecMsgSending;

        #endregion

        #region OnExecMsgReject
        /// <summary>
        /// Default reject handler, returning 0.
        /// </summary>
        protected virtual Int32 OnExecMsgReject(UInt32 hStock, GTSession.GTReject32 reject)
        {
            return 0;
        }

        public delegate Int32 PFNOnExecMsgReject(UInt32 hStock,
                [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTReject32 reject);

        /// <summary>
        /// Store-then-register under the reject id.
        /// </summary>
        public Int32 HookExecMsgReject(PFNOnExecMsgReject pfn)
        {
            m_pfnExecMsgReject = pfn;
            return gtSetStockCallBackExecMsgReject(m_hStock, GTAPI_MSG_STOCK_OnExecMsgReject, m_pfnExecMsgReject);
        }

        public Int32 HookExecMsgReject()
        {
            m_pfnExecMsgReject = OnExecMsgReject;
            return gtSetStockCallBackExecMsgReject(m_hStock, GTAPI_MSG_STOCK_OnExecMsgReject, m_pfnExecMsgReject);
        }

        public Int32 UnhookExecMsgReject()
        {
            m_pfnExecMsgReject = null;
            return gtSetStockCallBackExecMsgReject(m_hStock, GTAPI_MSG_STOCK_OnExecMsgReject, m_pfnExecMsgReject);
        }

        /// <summary>
        /// Keeps the reject delegate referenced while it is registered.
        /// </summary>
        protected PFNOnExecMsgReject m_pfnExecMsgReject;

        #endregion

        #region OnExecMsgRejectCancel
        /// <summary>
        /// Default reject-cancel handler, returning 0.
        /// </summary>
        protected virtual Int32 OnExecMsgRejectCancel(UInt32 hStock, GTSession.GTRejectCancel32 rejectcancel)
        {
            return 0;
        }

		public delegate Int32 PFNOnExecMsgRejectCancel(UInt32 hStock,
                         [MarshalAs(UnmanagedType.LPStruct)]
                         GTSession.GTRejectCancel32 rejectcancel);

        /// <summary>
        /// Store-then-register under the reject-cancel id.
        /// </summary>
        public Int32 HookExecMsgRejectCancel(PFNOnExecMsgRejectCancel pfn)
        {
            m_pfnExecMsgRejectCancel = pfn;
            return gtSetStockCallBackExecMsgRejectCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgRejectCancel, m_pfnExecMsgRejectCancel);
        }

        public Int32 HookExecMsgRejectCancel()
        {
            m_pfnExecMsgRejectCancel = OnExecMsgRejectCancel;
            return gtSetStockCallBackExecMsgRejectCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgRejectCancel, m_pfnExecMsgRejectCancel);
        }

        /// <summary>
        /// Clears the field and registers null for the reject-cancel id, like the other Unhook
        /// methods.
        /// </summary>
        public Int32 UnHookExecMsgRejectCancel()
        {
            m_pfnExecMsgRejectCancel = null;
            return gtSetStockCallBackExecMsgRejectCancel(m_hStock, GTAPI_MSG_STOCK_OnExecMsgRejectCancel, m_pfnExecMsgRejectCancel);
        }

        /// <summary>
        /// Keeps the reject-cancel delegate referenced while it is registered.
        /// </summary>
        protected PFNOnExecMsgRejectCancel m_pfnExecMsgRejectCancel;

        #endregion

        #region OnSendingOrder
        /// <summary>
        /// Default handler for the sending-order id, returning 0. It shares its parameter type with
        /// OnExecMsgSending.
        /// </summary>
        protected virtual Int32 OnSendingOrder(UInt32 hStock, GTSession.GTSending32 sending)
        {
            return 0;
        }

        public delegate Int32 PFNOnSendingOrder(UInt32 hStock,
                [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTSending32 pending);

        /// <summary>
        /// Store-then-register under the sending-order id.
        /// </summary>
        public Int32 HookSendingOrder(PFNOnSendingOrder pfn)
        {
            m_pfnSendingOrder = pfn;
            return gtSetStockCallBackSendingOrder(m_hStock, GTAPI_MSG_STOCK_OnSendingOrder, m_pfnSendingOrder);
        }

        public Int32 HookSendingOrder()
        {
            m_pfnSendingOrder = OnSendingOrder;
            return gtSetStockCallBackSendingOrder(m_hStock, GTAPI_MSG_STOCK_OnSendingOrder, m_pfnSendingOrder);
        }

        public Int32 UnhookSendingOrder()
        {
            m_pfnSendingOrder = null;
            return gtSetStockCallBackSendingOrder(m_hStock, GTAPI_MSG_STOCK_OnSendingOrder, m_pfnSendingOrder);
        }

        /// <summary>
        /// Keeps the sending-order delegate referenced while it is registered.
        /// </summary>
        protected PFNOnSendingOrder  m_pfnSendingOrder;

        #endregion

        #region OnGotLevel1
        /// <summary>
        /// Default level 1 quote handler, returning 0. Its argument is the marshaled GTLevel132,
        /// the same type GetLevel132 returns.
        /// </summary>
        protected virtual Int32 OnGotQuoteLevel1(UInt32 hStock, GTSession.GTLevel132  level132)
        {
            return 0;
        }

        public delegate Int32 PFNOnGotQuoteLevel1(UInt32 hStock,
              [MarshalAs(UnmanagedType.LPStruct)] GTSession.GTLevel132 level132);

        /// <summary>
        /// Store-then-register under the level 1 id.
        /// </summary>
        public Int32 HookGotQuoteLevel1(PFNOnGotQuoteLevel1 pfn)
        {
            m_pfnGotQuoteLevel1 = pfn;
            return gtSetStockCallBackGotQuoteLevel1(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel1, m_pfnGotQuoteLevel1);
        }

        public Int32 HookGotQuoteLevel1()
        {
            m_pfnGotQuoteLevel1 = OnGotQuoteLevel1;
            return gtSetStockCallBackGotQuoteLevel1(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel1, m_pfnGotQuoteLevel1);
        }

        public Int32 UnhookGotQuoteLevel1()
        {
            m_pfnGotQuoteLevel1 = null;
            return gtSetStockCallBackGotQuoteLevel1(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel1, m_pfnGotQuoteLevel1);
        }

        /// <summary>
        /// Keeps the level 1 delegate referenced while it is registered.
        /// </summary>
        protected PFNOnGotQuoteLevel1 m_pfnGotQuoteLevel1;

        #endregion

        #region OnGotQuotePrint
        /// <summary>
        /// Default print handler, returning 0. Its argument has the GTPrint32 type that
        /// GetPrintItem returns.
        /// </summary>
        protected virtual Int32 OnGotQuotePrint(UInt32 hStock, GTSession.GTPrint32 print32)
        {
            return 0;
        }

        public delegate Int32 PFNOnGotQuotePrint(UInt32 hStock,
                          [MarshalAs(UnmanagedType.LPStruct)] GTSession.GTPrint32 print32);

        /// <summary>
        /// Store-then-register under the print id.
        /// </summary>
        public Int32 HookGotQuotePrint(PFNOnGotQuotePrint pfn)
        {
            m_pfnGotQuotePrint = pfn;
            return gtSetStockCallBackGotQuotePrint(m_hStock, GTAPI_MSG_STOCK_OnGotQuotePrint, m_pfnGotQuotePrint);
        }

        public Int32 HookGotQuotePrint()
        {
            m_pfnGotQuotePrint = OnGotQuotePrint;
            return gtSetStockCallBackGotQuotePrint(m_hStock, GTAPI_MSG_STOCK_OnGotQuotePrint, m_pfnGotQuotePrint);
        }

        public Int32 UnhookGotQuotePrint()
        {
            m_pfnGotQuotePrint = null;
            return gtSetStockCallBackGotQuotePrint(m_hStock, GTAPI_MSG_STOCK_OnGotQuotePrint, m_pfnGotQuotePrint);
        }

        /// <summary>
        /// Keeps the print delegate referenced while it is registered.
        /// </summary>
        protected PFNOnGotQuotePrint m_pfnGotQuotePrint;



        #endregion

        #region OnGotQuoteLevel2
        /// <summary>
        /// Default level 2 handler, returning 0. It receives one GTLevel232 item, the type returned
        /// by GetBidLevel2Item and GetAskLevel2Item.
        /// </summary>
        protected virtual Int32 OnGotQuoteLevel2(UInt32 hStock, GTSession.GTLevel232 level232)
        {
            return 0;
        }

        public delegate Int32 PFNOnGotQuoteLevel2(UInt32 hStock,
            [MarshalAs(UnmanagedType.LPStruct)]GTSession.GTLevel232 level232);

        /// <summary>
        /// Store-then-register under the level 2 id.
        /// </summary>
        public Int32 HookGotQuoteLevel2(PFNOnGotQuoteLevel2 pfn)
        {
            m_pfnGotQuoteLevel2 = pfn;
            return gtSetStockCallBackGotQuoteLevel2(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel2, m_pfnGotQuoteLevel2);
        }

        public Int32 HookGotQuoteLevel2()
        {
            m_pfnGotQuoteLevel2 = OnGotQuoteLevel2;
            return gtSetStockCallBackGotQuoteLevel2(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel2, m_pfnGotQuoteLevel2);
        }

        public Int32 UnhookGotQuoteLevel2()
        {
            m_pfnGotQuoteLevel2 = null;
            return gtSetStockCallBackGotQuoteLevel2(m_hStock, GTAPI_MSG_STOCK_OnGotQuoteLevel2, m_pfnGotQuoteLevel2);
        }

        /// <summary>
        /// Keeps the level 2 delegate referenced while it is registered.
        /// </summary>
        protected PFNOnGotQuoteLevel2 m_pfnGotQuoteLevel2;

        #endregion

        #region OnBestBidPriceChanged  

        /// <summary>
        /// Default best-bid handler, returning 0. Unlike the other callbacks, it receives no
        /// structure.
        /// </summary>
        protected virtual Int32 OnBestBidPriceChanged(UInt32 hStock)
        {
            return 0;
        }

        /// <summary>
        /// No payload: the handler gets only the handle, so any current quote data must be read
        /// separately, for example through GetLevel132.
        /// </summary>
        public delegate Int32 PFNOnBestBidPriceChanged(UInt32 hStock);

        /// <summary>
        /// Store-then-register under the best-bid id.
        /// </summary>
        public Int32 HookOnBestBidPriceChanged(PFNOnBestBidPriceChanged pfn)
        {
            m_pfnOnBestBidPriceChanged = pfn;
            return gtSetStockCallBackOnBestBidPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestBidPriceChanged, m_pfnOnBestBidPriceChanged);
        }

        public Int32 HookOnBestBidPriceChanged()
        {
            m_pfnOnBestBidPriceChanged = OnBestBidPriceChanged;
            return gtSetStockCallBackOnBestBidPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestBidPriceChanged, m_pfnOnBestBidPriceChanged);
        }

        public Int32 UnhookOnBestBidPriceChanged()
        {
            m_pfnOnBestBidPriceChanged = null;
            return gtSetStockCallBackOnBestBidPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestBidPriceChanged, m_pfnOnBestBidPriceChanged);
        }

        /// <summary>
        /// Keeps the best-bid delegate referenced while it is registered.
        /// </summary>
        protected PFNOnBestBidPriceChanged m_pfnOnBestBidPriceChanged;

        #endregion

        #region OnBestAskPriceChanged


        /// <summary>
        /// Default best-ask handler, returning 0. Like the best-bid handler, it receives only the
        /// handle.
        /// </summary>
        protected virtual Int32 OnBestAskPriceChanged(UInt32 hStock)
        {
            return 0;
        }

        public delegate Int32 PFNOnBestAskPriceChanged(UInt32 hStock);

        /// <summary>
        /// Store-then-register under the best-ask id.
        /// </summary>
        public Int32 HookOnBestAskPriceChanged(PFNOnBestAskPriceChanged pfn)
        {
            m_pfnOnBestAskPriceChanged = pfn;
            return gtSetStockCallBackOnBestAskPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestAskPriceChanged, m_pfnOnBestAskPriceChanged);
        }

        public Int32 HookOnBestAskPriceChanged()
        {
            m_pfnOnBestAskPriceChanged = OnBestAskPriceChanged;
            return gtSetStockCallBackOnBestAskPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestAskPriceChanged, m_pfnOnBestAskPriceChanged);
        }

        public Int32 UnhookOnBestAskPriceChanged()
        {
            m_pfnOnBestAskPriceChanged = null;
            return gtSetStockCallBackOnBestAskPriceChanged(m_hStock, GTAPI_MSG_STOCK_OnBestAskPriceChanged, m_pfnOnBestAskPriceChanged);
        }

        /// <summary>
        /// Keeps the best-ask delegate referenced while it is registered.
        /// </summary>
        protected PFNOnBestAskPriceChanged m_pfnOnBestAskPriceChanged;
        #endregion

        #endregion

        #region dllimport

        /// <summary>
        /// All of these externs bind the same export, gtSetStockCallBack. Separate declarations
        /// exist because each one marshals a different delegate type as a FunctionPtr, and a single
        /// extern signature can carry only one delegate type.
        /// </summary>
        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgErrMsg(UInt32  hStock, Int32 nID,
		    [MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgErrMsg pfn);

        /// <summary>
        /// The nID argument selects the event, and the delegate type fixes how the callback's
        /// pointer argument is marshaled.
        /// </summary>
        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgOpenPosition(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgOpenPosition pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgTrade(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgTrade pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgCancel(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgCancel pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgPending(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgPending pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgSending(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgSending pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgReject(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgReject pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackExecMsgRejectCancel(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnExecMsgRejectCancel pfn);

        /// <summary>
        /// Used for the sending-order id, while gtSetStockCallBackExecMsgSending is used for the
        /// exec sending id, even though both delegates take GTSending32.
        /// </summary>
        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackSendingOrder(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnSendingOrder pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackGotQuoteLevel1(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnGotQuoteLevel1 pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackGotQuotePrint(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnGotQuotePrint pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackGotQuoteLevel2(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnGotQuoteLevel2 pfn);

        /// <summary>
        /// The best-bid and best-ask declarations marshal delegates that take only the handle.
        /// </summary>
        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackOnBestBidPriceChanged(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnBestBidPriceChanged pfn);

        [DllImport("GTAPI32.Dll", EntryPoint = "gtSetStockCallBack", CharSet = CharSet.Ansi)]
        public static extern Int32 gtSetStockCallBackOnBestAskPriceChanged(UInt32 hStock, Int32 nID,
			[MarshalAs(UnmanagedType.FunctionPtr)] PFNOnBestAskPriceChanged pfn);

        #endregion
    }
}
