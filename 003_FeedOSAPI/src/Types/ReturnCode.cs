namespace FeedOSAPI.Types
{
	/// <summary>
	/// Result codes for requests, where only RC_OK means success; the numbers are fixed wire
	/// values.
	/// </summary>
	public enum ReturnCode
	{
		RC_OK = 0,
		RC_ERROR = 1, // Something went wrong
		RC_NOT_AVAILABLE = 2, // Request cannot be handled, is not available
		RC_NOT_AUTHORISED = 3, // User is not permitted to execute such a request
		RC_NORMAL_DISCONNECT = 4, // Server has closed the session without contemporary error
		RC_DISCONNECTED = 5, // Server has closed the session with an error
		RC_TIMEOUT = 6, // Operation were aborted due to a timeout
		RC_SERVER_BUSY = 7, // Server is currently busy and will need some time until it is able to process further requests
		RC_SERVER_ERROR = 8, // Some server side error occurred
		RC_CLIENT_VERSION_TOO_OLD = 9, // Client version is too old
		RC_CLIENT_VERSION_TOO_RECENT = 10, // Client version is too recent
		RC_INVALID_INSTRUMENT_CODE = 11, // Invalid Instrument code
		RC_INVALID_MARKET_ID = 12, // Invalid MarketCode
		RC_INVALID_REFERENTIAL_TAG = 13, // Invalid Referential Tag
		RC_INVALID_QUOTATION_TAG = 14, // Invalid Quotation Tag
		RC_INVALID_ARGUMENT = 15, // Invalid Argument
		RC_MISSING_ARGUMENT = 16, // Missing Argument
		RC_UA_INVALID_USER_ID = 17, // Invalid User Account ID
		RC_UA_INVALID_GROUP_ID = 18, // Invalid User Account Group ID
		RC_UA_INVALID_NAME_OR_PASSWORD = 19, // User Account error
		RC_UA_TOO_MANY_CONNECTIONS = 20, // Too many connections for the user account
		RC_UA_USER_EXPIRED = 21 // User Account has expired
	};
};
