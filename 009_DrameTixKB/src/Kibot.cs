/*
 * Fetches historical tick, minute-bar and daily data, and a contract list, over HTTP from the
 * Kibot web service and passes them to the framework as provider events. For a historical request,
 * OnSend turns the request into an interval string. BuildRequestUri then adds the symbol, dates,
 * session and adjustment flags and the credentials. DownloadData reads the reply lines and
 * classifies them as data, no data or error, and OnSend parses each comma-separated line into a
 * Quote, Bar or Daily. OnCancel and the parse loop share cancellation through m_cancels under a
 * lock, while instrument lookups download a tab-separated contract list, filter it with
 * SecurityFilter and raise one security definition per match.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ComponentModel;

using DrameTix.FIX;
using DrameTix.Data;
using DrameTix.Providers;

namespace DrameTix.KB
{
/// <summary>
/// No network session is held: connecting only changes status, and each request makes its own HTTP
/// call carrying the stored credentials.
/// </summary>
public class Kibot : Provider, IHistoricalDataProvider, IInstrumentProvider
{
	static internal readonly string baseUrl = "http://www.kibot.com";
	static internal readonly string dateFormat = "yyyy-MM-dd hh:mm:ss.fff";

	/// <summary>
	/// Ids of cancelled requests that the parse loop has not yet seen; created in
	/// OnInitHistoricalDataProvider, so that must run before OnCancel or a historical OnSend
	/// touches it.
	/// </summary>
	HashSet<string> m_cancels;
	string username;
	string password;
	bool regularSessionOnly;
	bool returnUnadjustedData;

	/// <summary>
	/// Sets the same defaults the DefaultValue attributes advertise, then registers the instance
	/// with ProviderManager.
	/// </summary>
	public Kibot()
	{
		regularSessionOnly = true;
		returnUnadjustedData = false;

		ProviderManager.Add(this);
	}

	public override byte Id
	{
		get { return 44; }
	}

	public override string Name
	{
		get { return "Kibot"; }
	}

	public override string Title
	{
		get { return "Kibot"; }
	}

	public override string URL
	{
		get { return "http://www.kibot.com/Historical_Data/Historical_and_RealTime_Market_Data_API.aspx"; }
	}

	[Category("Settings")]
	public string Username
	{
		get { return username; }
		set { username = value; }
	}

	[Category("Settings")]
	[PasswordPropertyText(true)]
	public string Password
	{
		get { return password; }
		set { password = value; }
	}

	[DefaultValue(true)]
	[Category("Settings")]
	public bool RegularSessionOnly
	{
		get { return regularSessionOnly; }
		set { regularSessionOnly = value; }
	}

	[DefaultValue(false)]
	[Category("Settings")]
	public bool ReturnUnadjustedData
	{
		get { return returnUnadjustedData; }
		set { returnUnadjustedData = value; }
	}

	/// <summary>
	/// Moves straight from Connecting to Connected without contacting the server, so bad
	/// credentials only surface when a request runs.
	/// </summary>
	protected override void OnConnect()
	{
		if (Status == ProviderStatus.Disconnected)
		{
			SetStatus(ProviderStatus.Connecting);
			SetStatus(ProviderStatus.Connected);
		}
	}

	protected override void OnDisconnect()
	{
		if (Status == ProviderStatus.Connected)
		{
			SetStatus(ProviderStatus.Disconnecting);
			SetStatus(ProviderStatus.Disconnected);
		}
	}

	/// <summary>
	/// Reads the whole response body into one string; used for the contract list.
	/// </summary>
	string HtmlGetResponse(string uri)
	{
		WebRequest req = CreateHTMLWebRequest(uri);
		using (WebResponse resp = req.GetResponse())
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream());
			string htmlString = sr.ReadToEnd();
			return htmlString;
		}
	}

	/// <summary>
	/// Splitting on both CR and LF with empties removed keeps CRLF endings from producing blank
	/// rows; the loop starts at index 1, so the first line is never parsed. Each row needs at least
	/// three tab-separated fields, otherwise indexing throws and
	/// OnSend(FIXSecurityDefinitionRequest) reports it through OnError.
	/// </summary>
	ContractList ParseContracts(string response)
	{
		ContractList cs = new ContractList();

		string[] lines = response.Split(new char[]{'\n','\r'}, StringSplitOptions.RemoveEmptyEntries);
		for (int i=1; i<lines.Length; i++)
		{
			string line = lines[i];
			string[] words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);

			Contract cast = new Contract();
			cast.SetSymbol(words[0].Trim());
			cast.SetDescription(words[1].Trim().Trim('"'));
			// Asset type is upper-cased because IsSupported and GetSecurityType compare against
			// upper-case names.
			cast.SetAssetType(words[2].Trim().ToUpper());
			cast.SetFirstFlag(false);
			cast.SetSecondFlag(false);
			cs.Add(cast);
		}

		return cs;		
	}

	/// <summary>
	/// Only an HttpWebRequest gets decompression and the extra headers; a request for any other
	/// scheme is returned unchanged.
	/// </summary>
	WebRequest CreateHTMLWebRequest(string uri)
	{
		WebRequest req = WebRequest.Create(uri);
		if ((req is HttpWebRequest))
		{
			HttpWebRequest httpReq = req as HttpWebRequest;
			httpReq.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
			httpReq.Headers.Add("UA-CPU", "x86");
			httpReq.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; ru-RU) AppleWebKit/533.19.4 (KHTML, like Gecko) Version/5.0.3 Safari/533.19.4";
		}
		return req;
	}

	protected override void OnInitHistoricalDataProvider()
	{
		m_cancels = new HashSet<string>();
	}

	/// <summary>
	/// The id is removed again by the OnSend parse loop the next time it checks this request.
	/// </summary>
	protected override void OnCancel(string requestId)
	{
		lock (m_cancels)
			m_cancels.Add(requestId);
	}

	/// <summary>
	/// Builds the query string step by step. For example, symbol "AAPL", interval "5",
	/// RegularSessionOnly true, ReturnUnadjustedData false and security type CS give
	/// ...GetHistoricalData?symbol=AAPL&amp;interval=5&amp;startDate=&lt;begin&gt;&amp;endDate=&lt;end&gt;&amp;rth=1&amp;type=stock&amp;user=..&amp;pass=..,
	/// with dates cut to yyyy-MM-dd.
	/// </summary>
	string BuildRequestUri(DrameTix.FIX.IFIXInstrument instrument, string interval, DateTime beginDate, DateTime endDate)
	{
		string uri = "";

		// The instrument must be an Instruments.Instrument, and its symbol is the one stored under
		// this provider's Name.
		string symbol = (instrument as DrameTix.Instruments.Instrument).GetSymbol(Name);
		uri = Kibot.baseUrl + "/uu.asmx/GetHistoricalData?symbol=" + symbol.Trim();
		uri = uri + "&interval=" + interval.Trim();
		uri = uri + "&startDate=" + beginDate.ToString("yyyy-MM-dd");
		// When the end is earlier than the begin, no endDate parameter is sent.
		if (endDate >= beginDate)
		{
			uri = uri + "&endDate=" + endDate.ToString("yyyy-MM-dd");
		}
		int minutes;
		// Only a numeric interval (minute bars) gets a session parameter; "daily" and "tick" skip
		// this block.
		if (Int32.TryParse(interval, out minutes))
		{
			if (RegularSessionOnly)
			{
				uri = uri + "&rth=1";
			}
			else
			{
				uri = uri + "&unadjusted=0";
			}
		}
		// Appended independently of the block above.
		if (ReturnUnadjustedData)
		{
			uri = uri + "&unadjusted=1";
		}
		// Security types other than CS and OP add no type parameter.
		if (instrument.SecurityType == "CS")
		{
			uri = uri + "&type=stock";
		}
		else if (instrument.SecurityType == "OP")
		{
			uri = uri + "&type=options";
		}
		// Credentials are URL-encoded so characters such as & or = cannot break the query.
		uri = uri + string.Format("&user={0}&pass={1}", WebUtility.UrlEncode(Username), WebUtility.UrlEncode(Password));
		return uri;
	}

	/// <summary>
	/// Appends every response line to data and returns "OK", "No data" or a string starting with
	/// "Error: ". OnSend only tests that prefix and otherwise parses data.
	/// </summary>
	string DownloadData(string uri, List<string> data)
	{
		WebResponse response = null;
		System.IO.Stream stream = null;
		System.IO.StreamReader reader = null;
		try
		{
			response = CreateHTMLWebRequest(uri).GetResponse();
			stream = response.GetResponseStream();
			reader = new System.IO.StreamReader(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
				data.Add(line);
			// An empty reply falls through to "OK" with no lines, so OnSend completes the request
			// with count 0.
			if (data.Count > 0)
			{
				bool isData = false;
				DateTime date;
				// The reply counts as data when the text before the first comma of the first line
				// parses as a yyyy-MM-dd date.
				if (data[0].IndexOf(',') > -1 && DateTime.TryParseExact(data[0].Substring(0, data[0].IndexOf(',')), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
				{
					isData = true;
				}
				if (!isData)
				{
					// A first line beginning "III" means no data, and the lines are cleared. A
					// first line shorter than three characters throws here and is caught below as
					// an error.
					if (data[0].Substring(0, 3) == "III")
					{
						data.Clear();
						return "No data";
					}
					else
					{
						return "Error: " + data[0];
					}
				}
			}
			return "OK";
		}
		catch (Exception ex)
		{
			return "Error: " + ex.Message;
		}
		finally
		{
			// Closing the stream and response releases the connection even on the early returns
			// above.
			if (stream != null)
				stream.Close();
			if (response != null)
				response.Close();
		}
	}

	protected override void OnSend(HistoricalDataRequest request)
	{
		string interval = "";

		switch (request.DataType)
		{
			case HistoricalDataType.Bar:
				long x=0;
				long barSize = request.BarSize;
				// The bar size is in seconds. For example, 300 gives minutes 5 with remainder 0,
				// so interval "5"; 90 leaves remainder 30 and is rejected; 7200 gives 120, which
				// is over 60 and is rejected.
				long minutes = Math.DivRem(barSize, 60, out x);
				if (x != 0)
				{
					// A completed event with 0 follows the error so listeners see the request end.
					OnHistoricalDataRequestError(request, -1, "Kibot: You can request only minute-based bar data");
					OnHistoricalDataRequestCompleted(request, 0);
					return;
				}
				if (minutes > 60)
				{
					OnHistoricalDataRequestError(request, -1, "Kibot: You can request only minute-based bar data with max 60 minutes aggregation period");
					OnHistoricalDataRequestCompleted(request, 0);
					return;
				}
				interval = minutes.ToString();
				break;
			case HistoricalDataType.Daily:
				interval = "daily";
				break;
			case HistoricalDataType.Tick:
				interval = "tick";
				break;
			default:
				// Thrown outside the try below, so it reaches the caller rather than becoming an
				// error event.
				throw new ArgumentException(string.Format("HistoricalDataType \"{0}\" is not supported", request.DataType));
		}

		try
		{
			string uri = BuildRequestUri(request.Instrument, interval, request.BeginDate, request.EndDate);
			List<string> data = new List<string>();
			string response = DownloadData(uri, data);
			if (response.StartsWith("Error"))
			{
				OnHistoricalDataRequestError(request, -1, response);
				// A message containing "invalid" also drops the status to Disconnected.
				if (response.ToLower().IndexOf("invalid") > -1)
				{
					SetStatus(ProviderStatus.Disconnected);
				}
				OnHistoricalDataRequestCompleted(request, 0);
			}
			else
			{
				// count is the number of downloaded lines, and every event and the final
				// notification report it, even when the loop stops early on cancel.
				int count = data.Count;
				bool cancelled = false;
				foreach (string line in data)
				{
					// Cancellation is checked before each line; the id is removed from the set
					// when found.
					lock (m_cancels)
						if (m_cancels.Contains(request.RequestId))
						{
							m_cancels.Remove(request.RequestId);
							cancelled = true;
							break;
						}
					// Empty fields are dropped, so column positions assume none are blank. Tick
					// lines are date, time, an unread column, bid, ask and size; bar lines are
					// date, time, open, high, low, close and volume; daily lines are date, open,
					// high, low, close and volume.
					string[] words = line.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
					switch (request.DataType)
					{
						case HistoricalDataType.Tick:
							// Tick times carry six fractional digits.
							DateTime date = DateTime.ParseExact(words[0]+","+words[1], "yyyy-MM-dd,HH:mm:ss.ffffff", System.Globalization.CultureInfo.InvariantCulture);
							double bid = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
							double ask = double.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture);
							int size = int.Parse(words[5]);
							// The single size column is used as both bid size and ask size.
							OnNewHistoricalQuote(request, new Quote(date, bid, size, ask, size), count);
							break;
						case HistoricalDataType.Bar:
							DateTime dateB = DateTime.ParseExact(words[0]+","+words[1], "yyyy-MM-dd,HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
							double openB = double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
							double highB = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
							double lowB = double.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture);
							double closeB = double.Parse(words[5], System.Globalization.CultureInfo.InvariantCulture);
							long volumeB = long.Parse(words[6]);
							// The bar keeps the requested size in seconds, not the minute interval
							// sent to the server.
							OnNewHistoricalBar(request, new Bar(dateB, openB, highB, lowB, closeB, volumeB, request.BarSize), count);
							break;
						case HistoricalDataType.Daily:
							DateTime dateD = DateTime.ParseExact(words[0], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
							double openD = double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
							double highD = double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
							double lowD = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
							double closeD = double.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture);
							long volumeD = long.Parse(words[5]);
							OnNewHistoricalBar(request, new Daily(dateD, openD, highD, lowD, closeD, volumeD), count);
							break;
					}
				}
				if (cancelled)
				{
					OnHistoricalDataRequestCancelled(request, count);
				}
				else
				{
					OnHistoricalDataRequestCompleted(request, count);
				}
			}
		}
		catch (Exception ex)
		{
			// A parse failure midway raises only this error; lines before it were already
			// delivered, and no completed event follows.
			OnHistoricalDataRequestError(request, -1, ex.ToString());
		}
	}

	/// <summary>
	/// FIX fields absent from the request leave the matching filter field null, which means no
	/// constraint on that field.
	/// </summary>
	protected override void OnSend(FIXSecurityDefinitionRequest request)
	{
		SecurityFilter filter = new SecurityFilter();
		filter.SetSymbol(request.ContainsField((int) FIXFields.Symbol) ? request.Symbol : null);
		filter.SetSecurityType(request.ContainsField((int) FIXFields.SecurityType) ? request.SecurityType : null);
		filter.SetExchange(request.ContainsField((int) FIXFields.SecurityExchange) ? request.SecurityExchange : null);

		try
		{
			// The full contract list is downloaded on every request and filtered locally.
			string html = HtmlGetResponse(baseUrl + "/Contracts/UU");
			ContractList lines = ParseContracts(html);
			ContractList list = new ContractList();

			foreach (Contract cast in lines)
			{
				if (filter.Matches(cast))
				{
					list.Add(cast);
				}
			}

			{
				int count = 0;
				foreach (Contract cast in list)
				{
					FIXSecurityDefinition definition = new FIXSecurityDefinition();
					definition.SecurityReqID = request.SecurityReqID;
					// Ids are numbered from 1. For example, three matches for request "R" give
					// R-1, R-2 and R-3, each with TotNoRelatedSym 3; no matches raise no
					// definition.
					definition.SecurityResponseID = string.Format("{0}-{1}", request.SecurityReqID, ++count);
					definition.SecurityResponseType = request.SecurityRequestType;
					definition.TotNoRelatedSym = list.Count;
					definition.Symbol = cast.GetSymbol();
					definition.SecurityType = cast.GetSecurityType();
					definition.SecurityExchange = "";
					definition.Currency = "";
					definition.SecurityID = cast.GetSymbol();
					OnSecurityDefinition(definition);
				}
			}
		}
		catch (Exception ex)
		{
			// Download or parse failures go to OnError and no definitions are raised.
			OnError(ex);
		}
	}

	/// <summary>
	/// Each interface event forwards to the event of the same name on the base class, so
	/// subscribing through the interface reaches the events raised above.
	/// </summary>
	event HistoricalTradeEventHandler IHistoricalDataProvider.NewHistoricalTrade
	{
		add { base.NewHistoricalTrade += value; }
		remove { base.NewHistoricalTrade -= value; }
	}

	event HistoricalQuoteEventHandler IHistoricalDataProvider.NewHistoricalQuote
	{
		add { base.NewHistoricalQuote += value; }
		remove { base.NewHistoricalQuote -= value; }
	}

	event HistoricalBarEventHandler IHistoricalDataProvider.NewHistoricalBar
	{
		add { base.NewHistoricalBar += value; }
		remove { base.NewHistoricalBar -= value; }
	}

	event HistoricalMarketDepthEventHandler IHistoricalDataProvider.NewHistoricalMarketDepth
	{
		add { base.NewHistoricalMarketDepth += value; }
		remove { base.NewHistoricalMarketDepth -= value; }
	}

	event HistoricalDataEventHandler IHistoricalDataProvider.HistoricalDataRequestCompleted
	{
		add { base.HistoricalDataRequestCompleted += value; }
		remove { base.HistoricalDataRequestCompleted -= value; }
	}

	event HistoricalDataEventHandler IHistoricalDataProvider.HistoricalDataRequestCancelled
	{
		add { base.HistoricalDataRequestCancelled += value; }
		remove { base.HistoricalDataRequestCancelled -= value; }
	}

	event HistoricalDataErrorEventHandler IHistoricalDataProvider.HistoricalDataRequestError
	{
		add { base.HistoricalDataRequestError += value; }
		remove { base.HistoricalDataRequestError -= value; }
	}

	event SecurityDefinitionEventHandler IInstrumentProvider.SecurityDefinition
	{
		add { base.SecurityDefinition += value; }
		remove { base.SecurityDefinition -= value; }
	}

	[Browsable(true)]
	public override HistoricalDataType DataType
	{
		get { return HistoricalDataType.Bar | HistoricalDataType.Tick | HistoricalDataType.Daily; }
	}

	[Browsable(true)]
	public override HistoricalDataRange DataRange
	{
		get { return HistoricalDataRange.Inclusive; }
	}

	[Browsable(true)]
	public override int[] BarSizes
	{
		// Bar sizes are in seconds.
		get { return new int[]{60, 120, 180, 240, 300, 600, 900, 1200, 1800, 3600, 7200, 10800, 21600}; }
	}

	public override int MaxConcurrentRequests
	{
		get { return 3; }
	}

	/// <summary>
	/// A null field means that criterion is not applied.
	/// </summary>
	private class SecurityFilter
	{
		string symbol;
		string securityType;
		string exchange;

		public string GetSymbol() { return symbol; }
		public void SetSymbol(string o) { symbol = o; }
		public string GetSecurityType() { return securityType; }
		public void SetSecurityType(string o) { securityType = o; }
		public string GetExchange() { return exchange; }
		public void SetExchange(string o) { exchange = o; }

		public SecurityFilter()
		{
			SetSymbol(null);
			SetSecurityType(null);
			SetExchange(null);
		}

		/// <summary>
		/// Checks run in order and the first decisive one wins. Unsupported contracts never match.
		/// A symbol filter is a case-insensitive prefix test that ignores type, so "AA" matches
		/// "AAPL". An exchange filter alone matches nothing, because Contract holds no exchange.
		/// Otherwise the type is compared case-insensitively, or everything passes when it is null.
		/// </summary>
		public bool Matches(Contract o)
		{
			if (!o.IsSupported())
			{
				return false;
			}
			else if (GetSymbol() != null)
			{
				return o.GetSymbol().StartsWith(GetSymbol(), StringComparison.InvariantCultureIgnoreCase);
			}
			else if (GetExchange() != null)
			{
				return false;
			}
			else
			{
				return GetSecurityType() == null || o.GetSecurityType().Equals(GetSecurityType(), StringComparison.InvariantCultureIgnoreCase);
			}
		}
	}

	private class Contract
	{
		string symbol;
		string description;
		string assetType;
		bool firstFlag;
		bool secondFlag;

		public string GetSymbol() { return symbol; }
		public void SetSymbol(string o) { symbol = o; }
		public string GetDescription() { return description; }
		public void SetDescription(string o) { description = o; }
		public string GetAssetType() { return assetType; }
		public void SetAssetType(string o) { assetType = o; }
		public bool GetFirstFlag() { return firstFlag; }
		public void SetFirstFlag(bool o) { firstFlag = o; }
		public bool GetSecondFlag() { return secondFlag; }
		public void SetSecondFlag(bool o) { secondFlag = o; }
		/// <summary>
		/// The five names here are exactly the ones GetSecurityType maps, so calling it after this
		/// check cannot throw.
		/// </summary>
		public bool IsSupported() { return GetAssetType() == "FUTURES" || GetAssetType() == "INDEX" || GetAssetType() == "FOREX" || GetAssetType() == "STOCKS" || GetAssetType() == "OPTIONS"; }

		/// <summary>
		/// CS and OP are the codes BuildRequestUri turns into type=stock and type=options.
		/// </summary>
		public string GetSecurityType()
		{
			switch (GetAssetType())
			{
				case "FUTURES":
					return "FUT";
				case "INDEX":
					return "IDX";
				case "FOREX":
					return "FX";
				case "STOCKS":
					return "CS";
				case "OPTIONS":
					return "OP";
				default:
					throw new ApplicationException("Unknown asset type");
			}
		}
	}

	private class ContractList : List<Contract>
	{
	}
}
}
