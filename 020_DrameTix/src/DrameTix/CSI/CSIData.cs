/*
 * Serves daily and bar history from a shared UA COM object through the host's provider and
 * historical-data interfaces. Connect runs ConnectCore on a task, which creates the object under
 * uaLock, sends the provider and auth-key XML, applies adjustment settings and accepts the link
 * only if the reported API version passes IsVersionSupported. SendHistoricalDataRequest records
 * the request in activeRequests, RetrieveHistory picks a retrieval call from the security type and
 * symbol and copies the result arrays out, BuildSeries turns them into bars, and each bar is
 * raised as an event before a completion, cancellation or error event ends the request.
 * Cancellation moves an id into cancelledRequests, which retrieval and emission poll between
 * steps. Retrieval, update and connection calls on the object run while uaLock is held, and both
 * request maps are guarded by requestLock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using DrameTix;
using DrameTix.Instruments;
using DrameTix.Data;
using DrameTix.Series;
using DrameTix.Providers;
using DrameTix.FIX;
using Strings = Resources.Strings;


namespace DrameTix.CSI
{
	/// <summary>
	/// One instance serves both provider interfaces; the constructor registers it with
	/// ProviderManager, so creating the object is enough to make it visible to the host.
	/// </summary>
	public class CSIData : IHistoricalDataProvider, IProvider
	{
		/// <summary>
		/// Embedded in providerXml, which ConnectCore sends on every connect.
		/// </summary>
		public const string VERSION = "2.1.0.7";
		public const string PROVIDER_NAME = "CSI Data";
		
		#region private members
		
		/// <summary>
		/// The three price tables are read at position index + 8, so index -8 maps to slot 0 and
		/// index 8 maps to slot 16; each table has 17 entries in step with one another.
		/// </summary>
		private static readonly byte[] priceFormatDigits = { 6, 6, 8, 7, 6, 5, 4, 3, 0, 1, 2, 3, 4, 5, 6, 7, 8 };
		private static readonly double[] priceFactors = { 0.03125, 0.03125, 0.00390625, 0.0078125, 0.015625, 0.0, 0.0, 0.0, 1.0, 0.1, 0.01, 0.001, 0.0001, 0.00001, 0.000001, 0.0000001, 0.00000001 };
		private static readonly long[] priceDenominators = { 128, 64, 256, 128, 64, 32, 16, 8, 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 100000000 };
		/// <summary>
		/// Built once from VERSION; ConnectCore appends the escaped auth key and closing fragments
		/// to it.
		/// </summary>
		private static readonly string providerXml = string.Format("<provider>{0}</provider>", VERSION);
		/// <summary>
		/// DateTime.MinValue means "not read yet": the LastDownloadDate getter fills it lazily and
		/// UpdateDatabase resets it so the next read asks the COM object again.
		/// </summary>
		private DateTime lastDownloadDate = DateTime.MinValue;
		
		/// <summary>
		/// The numeric order matters: the Log* methods compare (int)LogLevel against 1 to 4, so Off
		/// (0) suppresses every message.
		/// </summary>
		public enum LogLevelEnum 
		{ 
			Off,
			Error,
			Warning,
			Info,
			Debug
		}
	
		#region UA stuff
		/// <summary>
		/// Starts as the same resource string that IsVersionSupported treats as "no version";
		/// ConnectCore overwrites it with VersionNumber once the object exists.
		/// </summary>
		private string apiVersion = Strings.Get(0);
		private string authKey; // UA authKey
		/// <summary>
		/// Dividend and split defaults feed GetHistory(instrument, from, to) and RequestHistory;
		/// the other flags are read on each retrieval by ApplyStockAdjustments or
		/// ApplyFuturesAdjustments.
		/// </summary>
		private bool adjustDividends = true;
		private bool adjustSplits = true;
		private bool adjustDividendsProportionally = false;
		private bool adjustVolumeProportionally = false;
		private bool roundToTick = false;
		private bool useTradeableTick = false;
		private bool adjustCommodities = false;
		/// <summary>
		/// Used in milliseconds by UpdateDatabase(), Connect() and ConnectCore's fallback; the
		/// default one minute becomes 60000.
		/// </summary>
		private TimeSpan connectTimeout = new TimeSpan(0,1,0); // 1 minute default timeout to connect
		/// <summary>
		/// Static, so every instance in the process shares one COM object; ConnectCore replaces it
		/// and ReleaseApi or a failed version check releases it and sets it to null.
		/// </summary>
		private static UA.API2 uaApi = null;
		/// <summary>
		/// Static like uaApi, so retrievals from all instances and threads are serialized; holders
		/// call Monitor.Pulse before Monitor.Exit.
		/// </summary>
		protected static readonly object uaLock = new object();
		/// <summary>
		/// Keyed by RequestId. CancelHistoricalDataRequest and CancelAllRequests move ids here from
		/// activeRequests; CompleteRequest, RaiseRequestCancelled and FailRequest remove an id from
		/// both maps.
		/// </summary>
		private Dictionary<string,HistoricalDataRequest> cancelledRequests = new Dictionary<string,HistoricalDataRequest>();
		private Dictionary<string,HistoricalDataRequest> activeRequests = new Dictionary<string,HistoricalDataRequest>();
		
		/// <summary>
		/// Only 86400 seconds (one day) is advertised through BarSizes, though BuildSeries can size
		/// bars from the data itself.
		/// </summary>
		readonly int[] barSizes = new int[] {86400}; // DailyOnly
		
		/// <summary>
		/// Static while the two request maps are per instance, so all instances contend on this one
		/// lock.
		/// </summary>
		private static ReaderWriterLock requestLock = new ReaderWriterLock();
		
		/// <summary>
		/// Symbols are split on single spaces into a root and further tokens such as the
		/// continuous-contract name.
		/// </summary>
		private static readonly char[] spaceSeparator = new char[] { ' ' };

		/// <summary>
		/// Static map from SecurityType text to a branch number, built on first use in
		/// RetrieveHistory.
		/// </summary>
		private static Dictionary<string, int> securityTypeIndex;
		#endregion

		#endregion
		
		#region Constructor

		/// <summary>
		/// <p>CSIData default constructor.</p>
		/// </summary>
		public CSIData()
		{
			// Sets logging defaults first, then marks the provider disconnected and registers it,
			// then starts with empty request maps.
			InitLogging();
			InitProvider();
			InitRequests();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// <p>Downloads the data on disk and loads it into the calling process.</p></summary>
		/// <returns>True for successful download and loading of data from disk (i.e. now up-to-date), otherwise False.</returns>
		/// <example>
		/// <code>
		/// provider.UpdateDatabase();
		/// </code>
		/// </example>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateDatabase()
		{
			// Converts ConnectTimeout to milliseconds, e.g. 00:01:00 becomes 60000.
			return UpdateDatabase( (int)connectTimeout.TotalMilliseconds );
		}

		/// <summary>
		/// <p>Downloads the data on disk and loads it into the calling process.</p></summary>
		/// <param name="timeout">Maximum time in milliseconds to wait for UA.</param>
		/// <returns>True for successful download and loading of data from disk (i.e. now up-to-date), otherwise False.</returns>
		/// <example>
		/// <code>
		/// provider.UpdateDatabase( int timeout );
		/// </code>
		/// </example>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateDatabase(int timeout)
		{
			LogInfo("CSIData::UpdateDatabase()");
			// Connects on demand; Connect blocks until ProviderManager reports the provider
			// connected or the wait runs out, so a second IsConnected check decides whether to
			// give up with false.
			if (!IsConnected)
			{
				Connect( timeout );
				if (!IsConnected)
					return false;
			}
			// Held for the whole update so no retrieval on another thread uses the shared object
			// meanwhile.
			lock (uaLock)
			{
				((UA.IAPI2)uaApi).WindowState = 0;
				((UA.IAPI2)uaApi).UpdateDatabase();
				// Failure is detected only through a non-empty ErrorMessage on the object after
				// the call.
				if(!String.IsNullOrEmpty(((UA.IAPI2)uaApi).ErrorMessage))
				{
					LogError("CSIData::UpdateDatabase() exception: {0}", ((UA.IAPI2)uaApi).ErrorMessage);
					return false;
				}
				((UA.IAPI2)uaApi).WindowState = 1;
				// Forces the getter to re-read the date; the log line below calls that getter
				// while uaLock is still held, which works because Monitor locks are re-entrant.
				lastDownloadDate = DateTime.MinValue; // Clear lastdownloaddate
				LogInfo("CSIData::UpdateDatabase() Database updated to: {0}", LastDownloadDate.ToShortDateString() );
			}
			return true;
		}
		#endregion

		#region Properties
		/// <summary>
		/// <p>Provider version number.</p>
		/// </summary>
		[Description("Version")]
		[Category("Information")]
		public String Version
		{
			// Returns a resource string rather than the VERSION constant.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Strings.Get(30); }
		}

		/// <summary>
		/// <p>The Universal Access API version from UA.</p>
		/// </summary>
		[Category("Status")]
		[Description("UA API Version number")]
		public String API_VERSION 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return apiVersion; } 
		}

		/// <summary>
		/// <p>DateTime of the last database download.</p>
		/// </summary>
		[Category("Status")]
		[Description("UA API - LastDownloadDate \"This is the date of the last full distribution.\"")]
		public DateTime LastDownloadDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Queries the object only when connected and nothing is cached yet; if parsing
				// fails TryParseExact leaves MinValue, so the next read tries again.
				if( IsConnected && uaApi != null && lastDownloadDate == DateTime.MinValue)
				{
					try
					{
						DateTime.TryParseExact(((UA.IAPI2)uaApi).LastDownloadDate.ToString(), Strings.Get(48), CultureInfo.InvariantCulture, DateTimeStyles.None, out lastDownloadDate);
					}
					catch (Exception)
					{
						LogWarning("CSIData::LastDownloadDate. Exception. Is UA running?");
						// ReleaseApi cancels every active request, drops the COM object and raises
						// the disconnected event.
						ReleaseApi(); // Don't keep bad UA Handle
					}
				}
				return lastDownloadDate;
			}
		}

		/// <summary>
		/// <p>Timeout to use when trying to connect to the UA API [HH:MM:SS hours,minutes,seconds]. Default: 1 minute.
		/// Will show a provider error if cannot connect within this time period.</p>
		/// </summary>
		[Description("Timeout to use when trying to connect to the UA API [HH:MM:SS hours,minutes,seconds]. Default: 1 minute.\r\n Will show a provider error if cannot connect within this time period.")]
		[Category("Settings")]
		public TimeSpan ConnectTimeout
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return connectTimeout; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { connectTimeout = value; }
		}

		/// <summary>
		/// <p>Optional UA API Authorization key.</p>
		/// </summary>
		[Description("Optional UA API Authorization key.")]
		[Category("Settings")]
		public string AuthKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return authKey; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { authKey = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetPriceFormat(int index)
		{
			// Accepts -8 to 8. Example: index 2 reads slot 10, so the result is the resource
			// prefix followed by 2; index -8 reads slot 0 and appends 6.
			if (index < -8 || index > 8) 
			{
				LogError("CSIData::GetPriceFormat( in int index={0} ) is out of bounds. Returning '?'.", index);
				return Strings.Get(562);
			}
			// The digit count is appended to the resource prefix as text.
			return Strings.Get(570) + priceFormatDigits[(index + 8)];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetPriceFactor(int index)
		{
			// Same -8 to 8 range as GetPriceFormat. Example: index 3 reads slot 11 and returns
			// 0.001; indexes -3 to -1 read slots 5 to 7, which hold 0.0.
			if (index < -8 || index > 8)
			{
				LogError("CSIData::GetPriceFactor( in int index={0} ) is out of bounds. Returning 0.", index);
				return 0.0;
			}
			return priceFactors[(index + 8)];
		}
		#endregion

		#region IHistoricalDataProvider

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitRequests()
		{
			#region Init fields

			// Starts both maps empty whenever it runs.
			cancelledRequests = new Dictionary<string, HistoricalDataRequest>();
			activeRequests = new Dictionary<string, HistoricalDataRequest>();

			#endregion
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelAllRequests()
		{
			#region Cancel requests

			// Takes a reader lock first and upgrades only when there is something to move;
			// ReleaseLock releases whichever lock is held at the end.
			requestLock.AcquireReaderLock(Timeout.Infinite);

			if ( 0 < activeRequests.Count )
			{
				requestLock.UpgradeToWriterLock(Timeout.Infinite);

				// Each active id is marked cancelled, so an in-flight retrieval or emit loop stops
				// at its next CheckCancelled.
				foreach ( KeyValuePair<String, HistoricalDataRequest> r in activeRequests )
				{
					cancelledRequests.Add( r.Key, r.Value );
				}
				activeRequests.Clear();
			}

			requestLock.ReleaseLock();

			#endregion
		}

		#region Provider Stock Adjustments

		/// <summary>
		/// Default dividend flag for GetHistory(instrument, from, to) and for requests sent through
		/// SendHistoricalDataRequest.
		/// </summary>
		[Category("Settings - Stock Adjustments")]
		[Description("Controls whether UA applies dividend and capital gains adjustments during historical import.")]
		public bool Adjust_Dividends
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.adjustDividends; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.adjustDividends = value; }
		}

		/// <summary>
		/// Passed as the proportional argument of ApplyStockAdjustments on every stock retrieval.
		/// </summary>
		[Category("Settings - Stock Adjustments")]
		[Description("Controls whether UA applies dividends and capital gains proportionally or additively during historical import.  (Reinvest or disburse.)  See also Adjust_Volume_Proportionally.")]
		public bool Adjust_Dividends_Proportionally
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.adjustDividendsProportionally; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.adjustDividendsProportionally = value; }
		}

		/// <summary>
		/// Passed as the volume argument of ApplyStockAdjustments on every stock retrieval.
		/// </summary>
		[Category("Settings - Stock Adjustments")]
		[Description("Controls whether volume should be adjusted for dividends and capital gains during historical import.")]
		public bool Adjust_Volume_Proportionally
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.adjustVolumeProportionally; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.adjustVolumeProportionally = value; }
		}

		/// <summary>
		/// Default split flag for GetHistory(instrument, from, to) and for queued requests.
		/// </summary>
		[Category("Settings - Stock Adjustments")]
		[Description("Controls whether UA applies stock split adjustments during historical import.")]
		public bool Adjust_Splits
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.adjustSplits; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.adjustSplits = value; }
		}
		#endregion

		#region Provider Futures Adjustments

		/// <summary>
		/// Applied on connect and before each futures retrieval; a stock retrieval sets RoundToTick
		/// back to 0 on the shared object.
		/// </summary>
		[Category("Settings - Futures Adjustments")]
		[Description("Controls whether UA rounds values to the nearest tick during historical import. If so, then UseTradeableTick determines whether the settlement price should be rounded as per the exchange or the same way as the other prices.")]
		public bool Adjust_RoundToTick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.roundToTick; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.roundToTick = value; }
		}

		/// <summary>
		/// Passed to ApplyFuturesAdjustments together with Adjust_RoundToTick.
		/// </summary>
		[Category("Settings - Futures Adjustments")]
		[Description("If Adjust_RoundToTick is true, then UseTradeableTick determines whether the settlement price should be rounded as per the exchange or the same way as the other prices.")]
		public bool Adjust_UseTradeableTick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.useTradeableTick; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.useTradeableTick = value; }
		}

		/// <summary>
		/// Passed to ApplyFuturesAdjustments as the commodities flag.
		/// </summary>
		[Category("Settings - Futures Adjustments")]
		[Description("Controls whether UA applies commodity adjustments to bring historical data into current terms during import.")]
		public bool Adjust_Commodities
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.adjustCommodities; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.adjustCommodities = value; }
		}

		#endregion

		/// <summary>
		/// Writes the stock flags onto the shared object just before RetrieveStock, mapping each
		/// bool to 1 or 0; it also forces RoundToTick to 0, which is why futures retrieval
		/// re-applies its own settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyStockAdjustments(bool dividends, bool splits, bool proportional, bool volumeProportional)
		{
			((UA.IAPI2)uaApi).ApplyStockSplitAdjustments = (short)(splits ? 1 : 0);
			((UA.IAPI2)uaApi).ApplyStockDividendAdjustments = (short)(dividends ? 1 : 0);
			((UA.IAPI2)uaApi).PropStockAdjustments = (short)(proportional ? 1 : 0);
			((UA.IAPI2)uaApi).PropStockVolumeAdjustments = (short)(volumeProportional ? 1 : 0);
			((UA.IAPI2)uaApi).RoundToTick = 0;
			((UA.IAPI2)uaApi).UseAlternateBackAdjuster = 1;
		}

		/// <summary>
		/// Called on connect and again before each futures retrieval, since a stock retrieval
		/// overwrites RoundToTick.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyFuturesAdjustments(bool round, bool tradeableTick, bool commodities)
		{
			((UA.IAPI2)uaApi).ApplyCommodityAdjustments = (short)(commodities ? 1 : 0);
			((UA.IAPI2)uaApi).SkipTotalVolumeAndTotalOpenInterest = 1;
			((UA.IAPI2)uaApi).UseAlternateBackAdjuster = 1;
			((UA.IAPI2)uaApi).FillInCashPrice = 0;
			((UA.IAPI2)uaApi).detrendMethod = 0;
			((UA.IAPI2)uaApi).RoundToTick = (short)(round ? 1 : 0);
			((UA.IAPI2)uaApi).UseTradeableTick = (short)(tradeableTick ? 1 : 0);
		}

		/// <summary>
		/// Called only from ConnectCore; the setting stays on the shared object until it is
		/// replaced.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyCloseOutOfRangeMethod()
		{
			((UA.IAPI2)uaApi).CloseOutOfRangeAdjustmentMethod = 1;
		}

		/// <summary>
		/// <p>Returns all the history for the instrument within the time range [from, to].</p>
		/// </summary>
		/// <param name="instrument">Instrument for which to get history.</param>
		/// <param name="from">From included.</param>
		/// <param name="to">To included.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BarSeries GetHistory(FIXInstrument instrument, DateTime from, DateTime to)
		{
			// Uses the instance's dividend and split defaults and asks for Bar rather than Daily
			// objects.
			return GetHistory( instrument, from, to, false, adjustDividends, adjustSplits);
		}

		/// <summary>
		/// <p>Returns all the history for the instrument within the time range [from, to].</p>
		/// </summary>
		/// <param name="instrument">Instrument for which to get history.</param>
		/// <param name="from">From included.</param>
		/// <param name="to">To included.</param>
		/// <param name="useDailyType">If true, the series is built from Daily bars.</param>
		/// <param name="dividendAvjust">Controls whether UA applies dividend adjustments to the data.</param>
		/// <param name="splitAdjust">Controls whether UA applies stock split adjustments to the data.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BarSeries GetHistory(FIXInstrument instrument, DateTime from, DateTime to, bool useDailyType, bool dividendAvjust, bool splitAdjust)
		{
			// The empty request id makes every cancellation check return false, so a direct call
			// cannot be cancelled; if the retrieval throws, FailRequest still raises
			// HistoricalDataRequestError with the empty id.
			return RetrieveHistory( "", instrument, from, to, useDailyType, dividendAvjust, splitAdjust);
		}

		/// <summary>
		/// Entry used by SendHistoricalDataRequest; adjustment flags come from the Adjust_Dividends
		/// and Adjust_Splits properties.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BarSeries RequestHistory(string requestId, Instrument instrument, DateTime from, DateTime to, bool daily)
		{
			return RetrieveHistory( requestId, instrument, from, to, daily, adjustDividends, adjustSplits);
		}

		/// <summary>
		/// Picks the retrieval call, runs it and copies the arrays while holding uaLock, then
		/// builds the series outside the lock. A null return means no data, cancellation or
		/// failure; cancellation and failure have already raised their events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BarSeries RetrieveHistory(string requestId, FIXInstrument instrument, DateTime from, DateTime to, bool daily, bool dividendAdjust, bool splitAdjust)
		{
			string[] parts;
			object values = null;
			object prices = null;
			BarSeries series = null;
			DateTime maturityDate;
			// Stays -1 unless a retrieval call runs, so an unmatched continuous-contract type ends
			// in the "No Data" branch.
			int count = -1;
			int maturity = 0;
			int marketNumber = -1;
			// Open bounds are sent as -1; otherwise the date formatted with the resource pattern
			// must convert to an integer.
			int fromDate = from.Equals( DateTime.MinValue ) ? -1 : Convert.ToInt32( from.ToString( Strings.Get(48) ) );
			int toDate = to.Equals( DateTime.MaxValue ) ? -1 : Convert.ToInt32( to.ToString( Strings.Get(48) ) );
			String marketSymbol;
			// An alternate ID registered under this provider's Name takes priority over the
			// instrument symbol for market lookup.
			FIXSecurityAltIDGroup altIdGroup = instrument.GetSecurityAltIDGroup( this.Name );
			if ( altIdGroup == null || string.IsNullOrEmpty( altIdGroup.SecurityAltID ) )
			{
				marketSymbol = instrument.Symbol;
			}
			else
			{
				marketSymbol = altIdGroup.SecurityAltID;
			}
			int strike;
			string validMonths;
			RollLogic rollLogic;
			short dailyType;
			short putCallType;

			// Stays -1 when SecurityType is null, which sends the switch to its default branch.
			int typeIndex = -1;
			if ( instrument.SecurityType != null )
			{
				// Filled in a local before being stored in the shared static field; the dictionary
				// uses the default comparer, so lookups are case-sensitive.
				if ( securityTypeIndex == null )
				{
					Dictionary<string, int> types = new Dictionary<string, int>(15);
					types.Add( Strings.Get(780), 0 );
					types.Add( Strings.Get(790), 1 );
					types.Add( Strings.Get(798), 2 );
					types.Add( Strings.Get(806), 3 );
					types.Add( Strings.Get(816), 4 );
					types.Add( Strings.Get(830), 5 );
					types.Add( Strings.Get(846), 6 );
					types.Add( Strings.Get(856), 7 );
					types.Add( "fxc", 8 );
					types.Add( "cfx", 9 );
					types.Add( "spotfx", 10 );
					types.Add( "cashfx", 11 );
					types.Add( "FX", 12 );
					types.Add( "CX", 13 );
					types.Add( Strings.Get(946), 14 );
					securityTypeIndex = types;
				}
				// A miss sets the out value to 0, so it is put back to -1.
				if ( !securityTypeIndex.TryGetValue( instrument.SecurityType, out typeIndex ) )
					typeIndex = -1;
			}

			// Cases 6 and 7 take the option path with dailyType 0 and 1; cases 8 to 14 take the
			// futures path; anything else, including -1 and 0 to 5, starts as dailyType 1 for the
			// stock path. ResolveMarket may still flip dailyType.
			switch ( typeIndex )
			{
				case 6:
					putCallType = 1;
					dailyType = 0;
					break;
				case 7:
					putCallType = 1;
					dailyType = 1;
					break;
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
					dailyType = 0;
					putCallType = 0;
					break;
				default:
					dailyType = 1;
					putCallType = 0;
					break;
			}

            try
			{
				// Entered inside try so every return below still reaches the finally that pulses
				// and releases the lock.
				Monitor.Enter( uaLock );

				// Checked before any work on the shared object so a request cancelled while queued
				// costs no retrieval.
				if ( CheckCancelled(requestId, instrument) )
					return null;

				// May rewrite marketSymbol to the object's own symbol and flip dailyType, which
				// then selects the stock or futures branch below.
				if ( false == ResolveMarket(ref marketSymbol, ref dailyType, out marketNumber) )
					return null;
					
				if ( 1 == putCallType )
				{
					parts = instrument.Symbol.Split( spaceSeparator );// [ Symbol ] [ MaturityDate ] [ StrikePrice ] [ PutOrCall ]
					// At least two space-separated tokens are required; a second token of "PCR"
					// asks for the put/call ratio instead of one option series.
					if ( null == parts || 2 > parts.Length )
					{
						LogWarning( "CSIData::GetHistory. Could not parse the option symbol. Option symbol expected in the following format:\nSymbol MaturityDate StrikePrice PutOrCall {0} {1} {2}\nMarketSymbol: {3}", instrument.Symbol, (object)instrument.StrikePrice, instrument.MaturityDate.ToShortDateString(), (object)marketNumber );
						return null;
					}
					if ( parts[ 1 ].Equals( "PCR" ) )
					{
						count = ((UA.IAPI2)uaApi).RetrievePutCallRatio( marketNumber, dailyType, fromDate, toDate );
					}
					else // option
					{
						maturityDate = instrument.MaturityDate;
						if ( DateTime.MinValue == maturityDate || DateTime.MaxValue == maturityDate)
						{
							LogWarning( "CSIData::GetHistory. Option MaturityDate is '{0}'. Option symbol expected in the following format:\nSymbol MaturityDate StrikePrice PutOrCall {0} {1} {2}\nMarketSymbol: {3}", instrument.Symbol, (object)instrument.StrikePrice, instrument.MaturityDate.ToShortDateString(), (object)marketNumber );
							return null;
						}
						// The maturity is sent as an integer built from the resource date pattern.
						maturity = int.Parse( maturityDate.ToString( Strings.Get(1240) ) );
						// The strike is sent in ticks: 105.5 with TickSize 0.25 gives 422.0, which
						// becomes 422; rounding to three decimals happens before the cast
						// truncates.
						strike = (int)System.Math.Round( (instrument.StrikePrice / instrument.TickSize), 3 );
						// When PutOrCall is 0 the tick strike is sent negated, e.g. -422.
						if (0 == instrument.PutOrCall)
						{
							strike = -strike;
						}
						count = ((UA.IAPI2)uaApi).RetrieveOptionSeries( marketNumber, dailyType, maturity, strike, fromDate, toDate );
					}
				}
				else if ( dailyType == 1 )
				{
					// Stock branch: the flags must be set on the shared object right before
					// RetrieveStock because another request may have changed them.
					ApplyStockAdjustments( dividendAdjust, splitAdjust, adjustDividendsProportionally, adjustVolumeProportionally );
					
					count = ((UA.IAPI2)uaApi).RetrieveStock( marketNumber, fromDate, toDate ); 
				}
				else
				{
					// Re-applied here because a stock retrieval on any thread leaves RoundToTick
					// at 0.
					ApplyFuturesAdjustments( roundToTick, useTradeableTick, adjustCommodities );
					maturityDate = instrument.MaturityDate;
					if (maturityDate != DateTime.MinValue && maturityDate != DateTime.MaxValue) // MaturityDate specified so we don't have to parse the continuous contract type
					{
						maturity = int.Parse( maturityDate.ToString( Strings.Get(1240) ) );
						count = ((UA.IAPI2)uaApi).RetrieveContract( marketNumber, maturity, fromDate, toDate ); // Maturity date specified, just get the contract.
					}
					else
					{
						// Without a maturity the second token names the continuous contract, so a
						// bare symbol such as one token with no space returns null.
						parts = instrument.Symbol.Split( spaceSeparator );
						if ( null == parts || 2 > parts.Length )
						{
							LogWarning( "CSIData::GetHistory. Could not parse the Futures symbol. Futures symbol expected in the following format:\nSymbol ContinuousContractType\n{0}\nMarketSymbol: {1}", instrument.Symbol, (object)marketNumber );
							return null;
						}
						// These FX names take the same single-contract call with 54 as the Cash
						// continuous type.
						if ( parts[1].Equals( "FX" ) || parts[1].Equals( "CX" ) || parts[1].Equals( "spotfx" ) || parts[1].Equals( "cashfx" ) || parts[1].Equals( "fxc" ) || parts[1].Equals( "cfx" ) )
						{
							count = ((UA.IAPI2)uaApi).RetrieveContract( marketNumber, 54, fromDate, toDate );
						}
						else
						{
							LogDebug("CSIData::GetHistory. '{0}' should be for MarketNumber '{1}'", instrument.Symbol, (object)marketNumber);
							validMonths = ((UA.IAPI2)uaApi).ValidMonths;
							// RollLogic turns the token into the type and roll parameters used by
							// the calls below.
							rollLogic = new RollLogic( parts[ 1 ] );
					
							switch(rollLogic.ContinuousContract)
							{
								case ContinuousContractType.Nth:
									// Set the number of days to check before rolling
									((UA.IAPI2)uaApi).NumDaysConfirmation = 2;
									// Nth uses TargetForwardContract; the Ratio, Back and Forward
									// cases share RetrieveBackAdjustedContract and differ only in
									// the sixth argument, -1, 0 or 1. Ratio leaves
									// NumDaysConfirmation at whatever the shared object last held.
									count = ((UA.IAPI2)uaApi).RetrieveNthNearestFuture( marketNumber, (short)rollLogic.TargetForwardContract, (short)rollLogic.RollLogicT, (short)rollLogic.RollWhenKnown, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, validMonths, (short)rollLogic.GenerateForward, rollLogic.RollAtLeastNDaysBeforeExpiration, fromDate, toDate );
									break;
								case ContinuousContractType.Ratio:
									count = ((UA.IAPI2)uaApi).RetrieveBackAdjustedContract( marketNumber, (short)rollLogic.RollLogicT, (short)rollLogic.RollWhenKnown, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, -1, (short)rollLogic.RollDelta, validMonths, (short)rollLogic.GenerateForward, rollLogic.RollAtLeastNDaysBeforeExpiration, fromDate, toDate );
									break;
								case ContinuousContractType.Back:
									// Set the number of days to check before rolling
									((UA.IAPI2)uaApi).NumDaysConfirmation = 2;
									count = ((UA.IAPI2)uaApi).RetrieveBackAdjustedContract( marketNumber, (short)rollLogic.RollLogicT, (short)rollLogic.RollWhenKnown, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, 0, (short)rollLogic.RollDelta, validMonths, (short)rollLogic.GenerateForward, rollLogic.RollAtLeastNDaysBeforeExpiration, fromDate, toDate );
									break;
								case ContinuousContractType.Forward:
									// Set the number of days to check before rolling
									((UA.IAPI2)uaApi).NumDaysConfirmation = 2;
									count = ((UA.IAPI2)uaApi).RetrieveBackAdjustedContract( marketNumber, (short)rollLogic.RollLogicT, (short)rollLogic.RollWhenKnown, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, 1, (short)rollLogic.RollDelta, validMonths, (short)rollLogic.GenerateForward, rollLogic.RollAtLeastNDaysBeforeExpiration, fromDate, toDate );
									break;
								case ContinuousContractType.Perpetual:
									count = ((UA.IAPI2)uaApi).RetrievePerpetualContract( marketNumber, rollLogic.MonthsAheadToViewMarket, (short)rollLogic.OIWeighted, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, validMonths, fromDate, toDate );
									break;
								case ContinuousContractType.Gann:
									count = ((UA.IAPI2)uaApi).RetrieveGannContract( marketNumber, rollLogic.DeliveryMonthToView, rollLogic.DayOfMonthToRoll, rollLogic.MonthsPriorToRoll, fromDate, toDate );
									break;
								case ContinuousContractType.Cash:
									count = ((UA.IAPI2)uaApi).RetrieveContract( marketNumber, 54, fromDate, toDate );
									break;
								default:
									LogError("CSIData::GetHistory. Did not find a match for Symbol '{2}' and MarketNumber '{3}' using c.c.t. '{0}'. split on space count: '{1}'", parts, (object)marketNumber, instrument.Symbol, (object)maturity);
									break;
							}
						}
					}
				}
				// Catches the untouched -1 as well as zero or negative counts returned by the
				// retrieval calls.
				if (1 > count)
				{
					LogInfo("CSIData::GetHistory(from={0}, to={1}, MarketNumber={2}, Symbol={3}, maturitydate={4}) No Data.", from != DateTime.MinValue ? from.ToShortDateString() : "0", to != DateTime.MaxValue ? to.ToShortDateString() : "0", (object)marketNumber, instrument.Symbol, (object)maturity );
					return null;
				}
				// Check to see if the request was CancelHistoricalDataRequest
				// If so, don't prepare the data or return it. This saves this thread time to grab and process the next one.
				if ( CheckCancelled(requestId, instrument) )
					return null;
				if(null == values)
					count = ((UA.IAPI2)uaApi).CopyRetrievedDataToArray2( 0, out values, out prices );
			}
			catch (Exception ex)
			{
				// Any exception from the object is reported through FailRequest, which clears the
				// id from both maps before raising the error event.
				String message = String.Format( "CSIData::GetHistory. Exception: {0}\nInner Exception: {1}", ex.ToString(), ex.InnerException != null ? ex.InnerException.ToString() : "" );
				LogError("{0}", message);
				FailRequest(requestId, instrument, message);
				return null;
			}
			finally
			{
				// Runs on every exit from the try, including the early returns above.
				Monitor.Pulse( uaLock );
				Monitor.Exit( uaLock );
			}
			// Re-checked after the copy, whose count can differ from the retrieval count.
			if (1 > count)
			{
				LogInfo("CSIData::GetHistory(from={0}, to={1}, MarketNumber={2}, Symbol={3}, maturitydate={4}) No Data.", from != DateTime.MinValue ? from.ToShortDateString() : "0", to != DateTime.MaxValue ? to.ToShortDateString() : "0", (object)marketNumber, instrument.Symbol, (object)maturity );
				return null;
			}
			// Check to see if the request was CancelHistoricalDataRequest
			// If so, don't prepare the data or return it. This saves this thread time to grab and process the next one.
			if ( CheckCancelled(requestId, instrument) )
				return null;
			// Conversion happens after uaLock is released so other requests can use the object
			// meanwhile.
			series = BuildSeries( count, String.Format( "CSIData::GetHistory(RetXID={0}, Symbol={1}, maturitydate={2}) ", marketNumber, instrument.Symbol, maturity ), daily, prices, values );
			return series;
		}

		/// <summary>
		/// A numeric symbol is used as the market number directly; otherwise the text before the
		/// first space is looked up, e.g. "ABC XYZ" looks up "ABC". Each failed lookup or profile
		/// read flips IsStock between 0 and 1 and retries once, and the flipped dailyType is handed
		/// back to the caller. On success the symbol is replaced by the object's MarketSymbol.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ResolveMarket(ref String symbol, ref short dailyType, out int marketNumber)
		{
			((UA.IAPI2)uaApi).IsStock = dailyType;
			if (!int.TryParse(symbol, out marketNumber))
			{
				string root = symbol;
				int index = symbol.IndexOfAny( spaceSeparator );
				// A space at position 0 leaves the whole symbol as the root.
				if (index > 0) 
				{
					root = symbol.Substring(0, index);
				}
				((UA.IAPI2)uaApi).MarketSymbol = root;
				if ((marketNumber = ((UA.IAPI2)uaApi).FindMarketNumber()) < 0)
				{
					if ( 0 == dailyType ) 
					{
						dailyType = 1; // chances are it is a stock, so try that.
					}
					else
					{
						dailyType = 0; // chances are it is a futures, so try that.
					}
					((UA.IAPI2)uaApi).IsStock = dailyType;
					if ((marketNumber = ((UA.IAPI2)uaApi).FindMarketNumber()) < 0)
					{
						LogError("CSIData::MarketNumber. Did not find the symbol. root:{0} symbol:{1}", root, symbol);
						return false;
					}
				}
			}
			((UA.IAPI2)uaApi).MarketNumber = marketNumber;
			// Numeric symbols skip FindMarketNumber but still get the profile check with its one
			// flip-and-retry.
			if (((UA.IAPI2)uaApi).GetMarketProfile() < 0)
			{
				if (0 == dailyType) 
				{
					dailyType = 1; // chances are it is a stock, so try that.
				}
				else
				{
					dailyType = 0; // chances are it is a futures, so try that.
				}
				((UA.IAPI2)uaApi).IsStock = dailyType;
				if (((UA.IAPI2)uaApi).GetMarketProfile() < 0)
				{
					LogError("CSIData::GetMarketProfile. Did not find MarketNumber profile. MarketNumber:{0}", marketNumber);
					return false;
				}
			}
			symbol = ((UA.IAPI2)uaApi).MarketSymbol;
			return true;
		}

		/// <summary>
		/// Walks the newest rows backwards, at most 14 dates, and keeps the smallest day gap
		/// between neighbours; six rows or fewer, or a gap below 7, means daily. Example: dates 7
		/// days apart give 7 * 86400 = 604800; one 1-day gap among them gives 86400. Rows must be
		/// in ascending date order for the gaps to be positive.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int DetectBarSize(int count, int[,] values)
		{
			if (count <= 6)
			{
				return 86400;
			}
			int remaining = 14;
			int days;
			int minDays = int.MaxValue;
			int index = count - 1;
			DateTime previous = DateTime.MinValue;
			for (; index >= 0 && remaining > 0; index--, remaining--)
			{
				// Row 0 of the values array holds each date as an integer in the resource date
				// pattern.
				DateTime current = DateTime.ParseExact(values[0, index].ToString(), Strings.Get(48), CultureInfo.InvariantCulture);
				if (previous != DateTime.MinValue)
				{
					days = previous.Subtract(current).Days;
					if (days < minDays)
					{
						minDays = days;
					}
				}
				previous = current;
			}
			if (minDays == int.MaxValue || minDays < 7)
			{
				return 86400;
			}
			return minDays * 86400;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BarSeries BuildSeries(int count, String context, bool daily, object priceData, object valueData)
		{
			// An empty series is returned, never null, when count is below 1, prices is not a
			// double[,], or daily data was asked for but the dates are spaced a week or more
			// apart.
			BarSeries series = new BarSeries();
			if (count < 1)
			{
				return series;
			}
			double[,] prices = priceData as double[,];
			if (prices == null)
			{
				LogError( Strings.Get(1992) + context );
				return series;
			}
			int[,] values = valueData as int[,];
			// Bar size comes from the dates, not from the request's BarSize.
			int barSize = DetectBarSize(count, values);
			if (daily && barSize != 86400)
			{
				LogError( Strings.Get(2058), barSize, context );
				return series;
			}
			// A bad date stops the loop; the bars added so far are still returned.
			try
			{
				if (!daily)
				{
					for (int i = 0; i < count; i++)
					{
						// Price rows 1 to 4 fill the four price arguments in order, row 3 of
						// values is volume and row 4 is open interest, which Bar receives through
						// OpenInt.
						Bar bar = new Bar(DateTime.ParseExact(values[0, i].ToString(), Strings.Get(48), CultureInfo.InvariantCulture), prices[1, i], prices[2, i], prices[3, i], prices[4, i], (long)values[3, i], (long)barSize);
						bar.OpenInt = (long)values[4, i];
						series.Add(bar.DateTime, bar);
					}
				}
				else
				{
					for (int i = 0; i < count; i++)
					{
						// Daily takes the open interest from values row 4 as its last constructor
						// argument instead.
						Daily bar = new Daily(DateTime.ParseExact(values[0, i].ToString(), Strings.Get(48), CultureInfo.InvariantCulture), prices[1, i], prices[2, i], prices[3, i], prices[4, i], (long)values[3, i], (long)values[4, i]);
						series.Add(bar.DateTime, bar);
					}
				}
			}
			catch (Exception ex)
			{
				LogError( Strings.Get(2228), context, ex.ToString() );
			}
			return series;
		}

		/// <summary>
		/// <p>Sends the historical data request to the provider.</p>
		/// </summary>
		/// <param name="request">Historical data request.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendHistoricalDataRequest(HistoricalDataRequest request)
		{
			Instrument instrument = (Instrument)request.Instrument;
			
			#region Check

			// The id is registered under requestLock first, so a second request with the same id
			// is ignored with only a debug log and no events.
			requestLock.AcquireReaderLock(Timeout.Infinite);

			if ( activeRequests.ContainsKey( request.RequestId ) )
			{
				requestLock.ReleaseReaderLock();
				LogDebug( Strings.Get(576), request.RequestId );
				return;
			}

			// Re-checked after the upgrade because ReaderWriterLock may let another writer in
			// while upgrading, so a duplicate could have been added in between.
			requestLock.UpgradeToWriterLock(Timeout.Infinite);
			if ( activeRequests.ContainsKey( request.RequestId ) )
			{
				requestLock.ReleaseLock();
				LogDebug( Strings.Get(576), request.RequestId );
				return;
			}
			activeRequests.Add( request.RequestId, request );
			requestLock.ReleaseLock();
			#endregion
			
			bool dailydata;
			switch( request.DataType )
			{
				case HistoricalDataType.Bar:
					// Read but ignored; BuildSeries sizes bars from the dates.
					long barSize = request.BarSize; // ignored
					dailydata = false;
					break;
				case HistoricalDataType.Daily:
					dailydata = true;
					break;
				// Any type other than Bar or Daily is reported as cancelled and logged as an
				// error.
				default:
				{
					RaiseRequestCancelled( request.RequestId, request.Instrument );
					LogError( Strings.Get(714), request.DataType.ToString() );
					return;
				}
			}

			// Null covers no data, cancellation and failure alike.
			BarSeries series = RequestHistory(request.RequestId, instrument, request.BeginDate, request.EndDate, dailydata);
			if(null == series)
			{
				RaiseRequestCancelled( request.RequestId, request.Instrument );
				return;
			}
			// Check to see if the request was CancelHistoricalDataRequest
			// If so, don't send the requested data to the requester. This saves this thread time to grab and process the next one.

			foreach ( Bar bar in series )
			{
				// Cancellation is checked after each emitted bar; once it is seen CheckCancelled
				// raises the cancelled event and no completion follows.
				EmitBar( request.RequestId, request.Instrument, bar );
				if (CheckCancelled(request.RequestId, request.Instrument))
				{
					return;
				}
			}
			// Reached only when every bar was emitted without a cancellation.
			CompleteRequest( request.RequestId, request.Instrument );
		}
		
		/// <summary>
		/// <p>Cancels the request data stream for a given requestId.</p>
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CancelHistoricalDataRequest(String requestId)
		{
			// Only ids still in activeRequests are moved; unknown or already finished ids are
			// ignored.
			HistoricalDataRequest request = null;
			
			requestLock.AcquireReaderLock(Timeout.Infinite);
			if (activeRequests.TryGetValue(requestId, out request))
			{
				// The upgrade may let another writer run first, so Remove's result decides whether
				// the request is still active before it is marked cancelled.
				requestLock.UpgradeToWriterLock(Timeout.Infinite);
				if (activeRequests.Remove(requestId))
					cancelledRequests[requestId] = request;
			}
			requestLock.ReleaseLock();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EmitBar(String requestId, IFIXInstrument instrument, Bar bar)
		{
			// Handlers run synchronously on the requesting thread, so a slow handler delays the
			// next bar.
			if ( NewHistoricalBar != null )
				NewHistoricalBar( this, new HistoricalBarEventArgs( bar, requestId, instrument, this, -1 ) );
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompleteRequest(String requestId, IFIXInstrument instrument)
		{
			#region Remove request

			// The id leaves both maps before the event is raised, so a handler may resubmit the
			// same id without it being rejected as a duplicate.
			requestLock.AcquireWriterLock(Timeout.Infinite);
			activeRequests.Remove(requestId);
			cancelledRequests.Remove(requestId);
			requestLock.ReleaseWriterLock();
			
			#endregion
			
			if ( HistoricalDataRequestCompleted != null )
				HistoricalDataRequestCompleted( this, new HistoricalDataEventArgs( requestId, instrument, this, -1 ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseRequestCancelled(String requestId, IFIXInstrument instrument)
		{
			#region Remove request

			// Clears the id from both maps first, so later CheckCancelled calls for it return
			// false and the cancelled event is not raised again from here.
			requestLock.AcquireWriterLock(Timeout.Infinite);
			activeRequests.Remove(requestId);
			cancelledRequests.Remove(requestId);
			requestLock.ReleaseWriterLock();
			
			#endregion
			
			if ( HistoricalDataRequestCancelled != null )
				HistoricalDataRequestCancelled( this, new HistoricalDataEventArgs( requestId, instrument, this, -1 ) );
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FailRequest(String requestId, IFIXInstrument instrument, String message)
		{
			#region Remove request

			// Same clean-up as completion, then the error event carries the message.
			requestLock.AcquireWriterLock(Timeout.Infinite);
			activeRequests.Remove(requestId);
			cancelledRequests.Remove(requestId);
			requestLock.ReleaseWriterLock();
			
			#endregion
			
			if ( HistoricalDataRequestError != null )
				HistoricalDataRequestError( this, new HistoricalDataErrorEventArgs( requestId, instrument, this, -1, message ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckCancelled(String requestId, IFIXInstrument instrument)
		{
			// Raises the cancelled event as a side effect, so callers just return on true.
			if ( IsCancelled(requestId) ) // Was cancelled
			{
				RaiseRequestCancelled( requestId, instrument );
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsCancelled(String requestId)
		{
			// Empty ids, such as those from direct GetHistory calls, are never treated as
			// cancelled.
			if ( String.IsNullOrEmpty(requestId) )
				return false;
			bool retVal = false;
			
			requestLock.AcquireReaderLock(Timeout.Infinite);
			if ( cancelledRequests.ContainsKey( requestId ) )
				retVal = true;
			requestLock.ReleaseReaderLock();

			return retVal;
		}

		#endregion

		#region Operations

		#region ProviderEx Events

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnConnected()
		{
			// Handlers see the connected event before Status changes to Connected.
			if ( Connected != null )
				Connected( this, EventArgs.Empty );

			SetStatus( ProviderStatus.Connected );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDisconnected()
		{
			if ( Disconnected != null )
				Disconnected( this, EventArgs.Empty );

			SetStatus( ProviderStatus.Disconnected );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetStatus( ProviderStatus newStatus )
		{
			// StatusChanged is raised on every call, even when the status is unchanged.
			status = newStatus;
			if ( StatusChanged != null )
				StatusChanged( this, EventArgs.Empty );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EmitError(int id, int code, String message)
		{
			// Time-stamped with Clock.Now; id and code come from WriteLog.
			if ( Error != null )
				Error( new ProviderErrorEventArgs( new ProviderError( Clock.Now, this, id, code, message ) ) );
		}

		#endregion

		#region IProvider

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitProvider()
		{
			// Registration with ProviderManager happens here, once per instance.
			isConnected = false;
			status = ProviderStatus.Disconnected;
			ProviderManager.Add( this );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object ConnectCore(object state)
		{
			int timeout;
			// Connect passes its timeout boxed as an int; any other state falls back to
			// ConnectTimeout.
			if ( state is int )
			{
				timeout = (int)state;
			}
			else
			{
				timeout = (int)connectTimeout.TotalMilliseconds;
			}
			string result = "";
			// The auth key is escaped so XML special characters in it do not break the command
			// string.
			string xml = providerXml + Strings.Get(2582) + System.Security.SecurityElement.Escape(authKey) + Strings.Get(2604);
			bool lockTaken = false;

			try
			{
				// A busy lock past the timeout means another thread is holding the shared object,
				// so the connect gives up and reports disconnected.
				if ( !(lockTaken = Monitor.TryEnter( uaLock, timeout )) )
				{
					LogError(Strings.Get(2628));
					OnDisconnected();
					return null;
				}

				// The new object is stored in the static field, so every instance switches to it.
				uaApi = new UA.API2Class();
				if ( null != uaApi )
				{
					((UA.IAPI2)uaApi).WindowState = 0;
					((UA.IAPI2)uaApi).WindowState = 1;
					((UA.IAPI2)uaApi).HoldUAOpenOnClose = (short)0;

					result = ((UA.IAPI2)uaApi).PerformXmlCommands( xml );
					apiVersion = ((UA.IAPI2)uaApi).VersionNumber;

					// Applied on connect. The futures settings are applied again before each
					// futures retrieval.
					ApplyCloseOutOfRangeMethod();
					// Futures settings are written now so they are in place before any retrieval.
					ApplyFuturesAdjustments( roundToTick, useTradeableTick, adjustCommodities );
				}
				else
				{
					LogError(Strings.Get(2756));

					OnDisconnected();
					return null;
				}
			}
			catch (Exception ex)
			{
				LogError(Strings.Get(2804), ex.ToString());
				return null;
			}
			finally
			{
				if ( lockTaken )
				{
					Monitor.Pulse( uaLock );
					Monitor.Exit( uaLock );
				}
			}

			// Requires at least 2.10.7; otherwise the object is released under the lock and the
			// provider stays disconnected.
			if (IsVersionSupported(apiVersion, 2, 10, 7))
			{
				isConnected = true;
				OnConnected();
				LogDebug( Strings.Get(2878), result );
			}
			else
			{
				isConnected = false;
				OnDisconnected();
				if(Monitor.TryEnter(uaLock, timeout))
				{
					Marshal.ReleaseComObject(uaApi);
					uaApi = null;
					Monitor.Pulse( uaLock );
					Monitor.Exit( uaLock );
				}
				LogError(Strings.Get(2958), 2, 10, 7);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReleaseApi()
		{
			// Requests are cancelled first so running loops stop; the lock wait is capped at 20 s,
			// after which the object is left as is but the provider is still marked disconnected.
			CancelAllRequests();

			if(Monitor.TryEnter(uaLock,20000))
			{
				Marshal.ReleaseComObject(uaApi);
				uaApi = null;
				Monitor.Pulse( uaLock );
				Monitor.Exit( uaLock );
			}

			isConnected = false;
			OnDisconnected();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckConnected()
		{
			return CheckConnected("");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckConnected(String context)
		{
			if (!IsConnected)
			{
				if(String.IsNullOrEmpty(context))
				{
					LogError( Strings.Get(3104) );
				}
				else
				{
					LogError( Strings.Get(3148) + context );
				}
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsVersionSupported(string version, int major, int minor, int build)
		{
			bool supported = true;
			// The initial apiVersion string means nothing was read from the object; supported is
			// set false here and nothing below sets it back to true.
			if (version.Equals( Strings.Get(0) ))
			{
				LogWarning( Strings.Get(3198) );
				supported = false;
			}
			string[] parts = version.Split(CSIData.dotSeparator);
			if (parts.Length != 3)
			{
				supported = false;
			}
			else
			{
				try
				{
					int number;
					if ((number = int.Parse(parts[0])) < major)
					{
						supported = false;
					}
					if (number == 2)
					{
						if ((number = int.Parse(parts[1])) < minor)
						{
							supported = false;
						}
						if (number == 10 && int.Parse(parts[2]) < build)
						{
							supported = false;
						}
					}
				}
				catch
				{
					supported = false;
				}
			}
			return supported;
		}
		
		private static readonly char[] dotSeparator = new char[] {'.'};

		/// <summary>
		/// Connects to the UA API.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Connect(int timeout)
		{
			if ( IsConnected )
				return;
			
			// Zero or negative timeouts become 60000 ms.
			if (timeout <= 0)
				timeout = 60000;
			SetStatus( ProviderStatus.Connecting );

			// The connect runs on a task while this thread waits one second longer than the
			// connect's own lock timeout.
			Task.Factory.StartNew(
				delegate
				{
					return ConnectCore(timeout);
				}
			);

			ProviderManager.WaitConnected( this, timeout+1000 );
			if(!IsConnected)
			{
				LogError(Strings.Get(2490));
			}
		}
		
		/// <summary>
		/// <p>Connects to the UA API.</p>
		/// </summary>
		/// <returns>Void.</returns>
		/// <example>
		/// <code>
		/// Connect();
		/// </code>
		/// </example>
		/// <note>Uses the ConnectTimeout to control how long to wait for a timeout.</note>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Connect()
		{
			// Uses ConnectTimeout in milliseconds.
			Connect( (int)connectTimeout.TotalMilliseconds );
		}

		/// <summary>
		/// <p>Disconnects from the UA API.</p>
		/// </summary>
		/// <returns>Void.</returns>
		/// <example>
		/// <code>
		/// Disconnect();
		/// </code>
		/// </example>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Disconnect()
		{
			// Does nothing when not connected, so a second call raises no extra events.
			if ( !IsConnected )
				return;
			
			ReleaseApi();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Shutdown()
		{
			// Shutdown and Disconnect behave the same.
			Disconnect();
		}

		/// <summary>
		/// <p>Output importance: 1 Error, 2 Warning, 3 Info, and 4 Debug.</p>
		/// </summary>
		[Description("Off : No messages.\r\nError : Output error messages only.\r\nWarning : Output both warning and error messages.\r\nInfo : Output informational, warning and error messages.\r\nDebug : Output all message types including debugging information (if any).")]
		[Category("Logging")]
		public LogLevelEnum LogLevel
		{
			// Starts at Warning through InitLogging.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.logLevel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.logLevel = value; }
		}

		private LogLevelEnum logLevel;

		/// <summary>
		/// <p>Indicates whether log messages are sent to text output console in addition to the standard logs.</p>
		/// </summary>
		[Category("Logging")]
		[Description("Send log messages to text output console in addition to the standard logs.")]
		public bool Log2Console
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return log2console; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.log2console = value; }
		}

		/// <summary>
		/// <p>Indicates whether log messages are sent to text output console.</p>
		/// </summary>
		protected bool log2console;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitLogging()
		{
			log2console = false;
			// Warning means errors and warnings are written while info and debug calls are
			// filtered out.
			logLevel = LogLevelEnum.Warning;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LogError(string message, params object[] args)
		{
			// Example: at Info (3) errors, warnings and info messages pass, debug (4) does not.
			if ( 1 <= (int)LogLevel ) // LogLevelEnum.Error:
			{
				// The message is used as a format string with args.
				WriteLog( string.Format( message, args ), LogLevelEnum.Error );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LogWarning(string message, params object[] args)
		{
			if ( 2 <= (int)LogLevel ) // LogLevelEnum.Warning:
			{
				WriteLog( string.Format( message, args ), LogLevelEnum.Warning );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LogInfo(string message, params object[] args)
		{
			if ( 3 <= (int)LogLevel ) // LogLevelEnum.Info:
			{
				WriteLog( string.Format( message, args ), LogLevelEnum.Info );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LogDebug(string message, params object[] args)
		{
			if ( 4 <= (int)LogLevel ) // LogLevelEnum.Debug:
			{
				WriteLog( string.Format( message, args ), LogLevelEnum.Debug );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteLog(string message, LogLevelEnum level)
		{
			// Each line combines Clock.Now, the provider Name, the level name and the message
			// using the resource format.
			string line = String.Format( Strings.Get(3324), Clock.Now, Name, level.ToString(), message );
			
			// Lines longer than 32765 characters are cut to 32764; a line of exactly 32765 is
			// kept.
			if ( line.Length > 32765 )
				line = line.Substring( 0, 32764 );
			
			switch ( level )
			{
				case LogLevelEnum.Error:
					// Errors and warnings also raise the Error event, with id 1 or 2, code -1 and
					// the bare message; info and debug go only to Trace and the console.
					EmitError( 1, -1, message );
					System.Diagnostics.Trace.TraceError( line );
					if ( log2console )
						Console.WriteLine( line );
					break;
				case LogLevelEnum.Warning:
					EmitError( 2, -1, message );
					System.Diagnostics.Trace.TraceWarning( line );
					if ( log2console )
						Console.WriteLine( line );
					break;
				case LogLevelEnum.Info:
					System.Diagnostics.Trace.TraceInformation( line );
					if ( log2console )
						Console.WriteLine( line );
					break;
				case LogLevelEnum.Debug:
					System.Diagnostics.Trace.TraceInformation( line );
					if ( log2console )
						Console.WriteLine( line );
					break;
			}
		}
		#endregion

		#region IProvider Members

		/// <summary>
		/// <p>Provider indentifier number (byte).</p>
		/// </summary>
		[Category("Information")]
		public byte Id
		{
			// Fixed identifier returned to the host.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 19; }
		}
			
		/// <summary>
		/// <p>Provider name.</p>
		/// </summary>
		[Category("Information")]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Strings.Get(2322); }
		}

		/// <summary>
		/// <p>Provider title string.</p>
		/// </summary>
		[Category("Information")]
		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Strings.Get(2342); }
		}

		/// <summary>
		/// <p>Provider URL.</p>
		/// </summary>
		[Category("Information")]
		public string URL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Strings.Get(2386); }
		}
		
		/// <summary>
		/// <p>Provider Contact.</p>
		/// </summary>
		[Category("Information")]
		public string Contact
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Strings.Get(2434); }
		}

		#region Connection State Private Fields
		
		/// <summary>
		/// Set to true only by ConnectCore after the version check, and set to false by
		/// InitProvider, ConnectCore and ReleaseApi.
		/// </summary>
		private bool isConnected;

		private ProviderStatus status;
		
		#endregion
		
		/// <summary>
		/// <p>Represents connection established status.</p>
		/// </summary>
		[Category("Status")]
		public bool IsConnected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isConnected; }
		}

		/// <summary>
		/// <p>Status.</p>
		/// </summary>
		[Category("Status")]
		public ProviderStatus Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return status; }
		}

		/// <summary>
		/// <p>Connected event handler.</p>
		/// </summary>
		public event EventHandler Connected;
		
		/// <summary>
		/// <p>Disconnected event handler.</p>
		/// </summary>
		public event EventHandler Disconnected;

		/// <summary>
		/// <p>Error event handler.</p>
		/// </summary>
		public event ProviderErrorEventHandler Error;

		/// <summary>
		/// <p>Status Changed event handler.</p>
		/// </summary>
		public event EventHandler StatusChanged;

		/// <summary>
		/// <p>Historical Data Request Cancelled event handler.</p>
		/// </summary>
		public event HistoricalDataEventHandler HistoricalDataRequestCancelled;

		/// <summary>
		/// <p>Historical Data Request Completed event handler.</p>
		/// </summary>
		public event HistoricalDataEventHandler HistoricalDataRequestCompleted;

		/// <summary>
		/// <p>Historical Data Request Error event handler.</p>
		/// </summary>
		public event HistoricalDataErrorEventHandler HistoricalDataRequestError;

		/// <summary>
		/// <p>New Historical Bar event handler.</p>
		/// </summary>
		public event HistoricalBarEventHandler NewHistoricalBar;
		
		/// <summary>
		/// <p>New Historical MarketDepth event handler.</p>
		/// </summary>
		public event HistoricalMarketDepthEventHandler NewHistoricalMarketDepth;

		/// <summary>
		/// <p>New Historical Quote event handler.</p>
		/// </summary>
		public event HistoricalQuoteEventHandler NewHistoricalQuote;

		/// <summary>
		/// <p>New Historical Trade event handler.</p>
		/// </summary>
		public event HistoricalTradeEventHandler NewHistoricalTrade;
		
		/// <summary>
		/// Returns the internal array itself, not a copy.
		/// </summary>
		[TypeConverter(typeof(DrameTix.Providers.Design.BarSizesTypeConverter))]
		[Category("Historical Data")]
		public int[] BarSizes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return barSizes;
			}
		}

		[Category("Historical Data")]
		public HistoricalDataRange DataRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return HistoricalDataRange.Custom; }
		}

		[Category("Historical Data")]
		public HistoricalDataType DataType
		{
			// Both flags are advertised; SendHistoricalDataRequest handles exactly these two
			// types.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return HistoricalDataType.Daily | HistoricalDataType.Bar; }
		}

		[Category("Historical Data")]
		public int MaxConcurrentRequests
		{
			// Up to five requests may run at once, but their retrieval sections take turns on
			// uaLock; only series building and bar emission overlap.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 5; }
		}
		#endregion

		#endregion
	}
}
