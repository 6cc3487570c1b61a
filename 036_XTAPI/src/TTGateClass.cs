/*
 * Exposes a COM class from the XTAPI type library to .NET. The class holds no managed code: every
 * member is an extern InternalCall that the runtime turns into a call on the underlying COM
 * object. Arguments go out with strings marshalled as BSTRs and object values as VARIANTs. Results
 * come back as the COM return value, or as an exception built from a failure HRESULT. Events run
 * the other way: handlers registered through the add_ and remove_ methods are connected to the
 * source interface named on the class, and the COM object raises them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	/// <summary>
	/// Guid is the CLSID that constructing this class activates, and ComImport tells the runtime
	/// the implementation lives in COM. ClassInterfaceType.None means no managed class interface is
	/// generated, so members are reached through the implemented interfaces. The
	/// ComSourceInterfaces string is a null-separated list closed by the double null, here naming a
	/// single event interface.
	/// </summary>
	[Guid("98B8AE22-466F-11D6-A27B-00B0D0F3CCA6"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XTAPI._ITTGateEvents\0\0")]
	[ComImport]
	public class TTGateClass : ITTGate, TTGate, _ITTGateEvents_Event
	{
		/// <summary>
		/// Each DispId is the dispatch identifier the COM object answers to, so these numbers must
		/// match the type library; the gaps between them are fine.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void OpenExchangeOrders([In][MarshalAs(UnmanagedType.BStr)] string sExchangeList);
		/// <summary>
		/// This is a two-argument indexed getter in COM form. The result arrives as a VARIANT
		/// unboxed to object, so callers must cast it to whatever type that alias and key produce.
		/// </summary>
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_OrderSetData([In][MarshalAs(UnmanagedType.BStr)] string vAlias, [In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void XTAPITerminate();
		[DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void EnableServerMode();
		/// <summary>
		/// There are five required strings, then five marked Optional. SetExchangeLogonEx at
		/// dispatch id 19 repeats this list and adds one more optional string at the end.
		/// </summary>
		[DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SetExchangeLogon([In][MarshalAs(UnmanagedType.BStr)] string sExchange, [In][MarshalAs(UnmanagedType.BStr)] string sMember, [In][MarshalAs(UnmanagedType.BStr)] string sGroup, [In][MarshalAs(UnmanagedType.BStr)] string sTrader, [In][MarshalAs(UnmanagedType.BStr)] string sPassword, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sClearMbr, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sDefAcct, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffGroup, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffMember, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffTrader);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		public extern virtual void OpenExchangeFills([In][MarshalAs(UnmanagedType.BStr)] string sExchangeList);
		[DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void OpenExchangePrices([In][MarshalAs(UnmanagedType.BStr)] string sExchangeList);
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string GetPrimaryCurrency();
		/// <summary>
		/// This member returns a plain double rather than a VARIANT, so no cast is needed.
		/// </summary>
		[DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double GetExchangeRate([In][MarshalAs(UnmanagedType.BStr)] string fromCurrency, [In][MarshalAs(UnmanagedType.BStr)] string toCurrency);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
		public extern virtual void DestroyDownloadedFills([In][MarshalAs(UnmanagedType.BStr)] string sExchangeList);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
		public extern virtual void SetExchangeLogonEx([In][MarshalAs(UnmanagedType.BStr)] string sExchange, [In][MarshalAs(UnmanagedType.BStr)] string sMember, [In][MarshalAs(UnmanagedType.BStr)] string sGroup, [In][MarshalAs(UnmanagedType.BStr)] string sTrader, [In][MarshalAs(UnmanagedType.BStr)] string sPassword, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sClearMbr, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sDefAcct, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffGroup, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffMember, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sHandOffTrader, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sPreferredServerIP);
		/// <summary>
		/// The int result is passed back unchanged from the COM call; this declaration gives it no
		/// meaning.
		/// </summary>
		[DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int StartXTrader();
		/// <summary>
		/// get_Get and get_IsValidGet take the same VARIANT key. Both return object that must be
		/// cast by the caller.
		/// </summary>
		[DispId(102), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_Get([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[DispId(103), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidGet([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// sKey is Optional, so the key can be left out.
		/// </summary>
		[DispId(104), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_ReadProperties([Optional][In][MarshalAs(UnmanagedType.BStr)] string sKey);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(105)]
		public extern virtual void DisableExtendedPrices();
		/// <summary>
		/// Unlike the void SetExchangeLogon calls, this returns a VARIANT.
		/// </summary>
		[DispId(106), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object SetUniversalLogin([In][MarshalAs(UnmanagedType.BStr)] string sUsername, [In][MarshalAs(UnmanagedType.BStr)] string sPassword);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
		public extern virtual int StartNewSession([In][MarshalAs(UnmanagedType.BStr)] string sExchange);
		/// <summary>
		/// The enable flag is passed as an int, not a bool, matching the COM signature.
		/// </summary>
		[DispId(108), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void EnableAutoSessionRollover([In][MarshalAs(UnmanagedType.BStr)] string sExchange, [In] int bEnableAutoRollover);
		/// <summary>
		/// This and GetMarketIDFromExch run in opposite directions: an int market ID in and a
		/// VARIANT out, or an exchange string in and an int out.
		/// </summary>
		[DispId(109), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object GetExchNamesFromMarket([In] int iMarketID);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(110)]
		public extern virtual int GetMarketIDFromExch([In][MarshalAs(UnmanagedType.BStr)] string sExchange);
		[DispId(111), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void AuditXTServices();
		/// <summary>
		/// The _ITTGateEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler);
		/// <summary>
		/// Each of the five events has an add_/remove_ pair. C# += and -= on the
		/// _ITTGateEvents_Event interface map onto these calls.
		/// </summary>
		public virtual extern void remove_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler);
		public virtual extern void add_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler);
		public virtual extern void remove_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler);
		public virtual extern void add_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler);
		public virtual extern void remove_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler);
		public virtual extern void add_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler);
		public virtual extern void remove_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler);
		public virtual extern void add_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler);
		public virtual extern void remove_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler);
	}
}
