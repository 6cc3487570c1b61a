/*
 * Provider identity strings and the message templates used for the errors and traces raised by the
 * MBTrading provider class.
 */
namespace DrameTix.MBT
{
	class Language
	{
		/// <summary>
		/// Name returns this value, and the same value is the provider key passed to GetSymbol and
		/// GetSecurityExchange, so changing it changes instrument symbol and exchange lookup.
		/// </summary>
		public const string PROVIDER_NAME = "MBTrading";
		public const string PROVIDER_URL = "http://www.mbtrading.com";
		public const string PROVIDER_TITLE = "MetroBanc Trading";

		public const string UNABLE_TO_SEND_REQUEST_DISCONNECTED = "Unable to send request - not connected to server";
		public const string LOGIN_FAILED = "MBTrading - login failed, check Login and Password";

		/// <summary>
		/// Compared exactly, and case-sensitively, with an order's SecurityType to decide whether
		/// maturity and strike fields are sent.
		/// </summary>
		public const string OPTION_TYPE = "option";
		public const string FUTURE_OPTION_TYPE = "futoption";

		/// <summary>
		/// Templates with {0} are filled by string.Format with the stale token or order number
		/// taken from the history event.
		/// </summary>
		public const string UNABLE_TO_PROCESS_SUBMIT_MESSAGE_STALE_TOKEN = "Unable to process submit message - Could not find reference to stale token : {0}";
		public const string UNABLE_TO_PROCESS_SUBMIT_MESSAGE_STALE_ORDER_ID = "Unable to process submit message - Could not find reference to stale order id : {0}";
		public const string UNABLE_TO_PROCESS_CANCEL_MESSAGE_STALE_ORDER_ID = "Unable to process cancel message - Could not find reference to stale order id : {0}"; 	
		public const string UNABLE_TO_PROCESS_MODIFIED_MESSAGE_STALE_ORDER_ID = "Unable to process replace message - Could not find reference to stale order id : {0}";
		/// <summary>
		/// Shared by the MBTORDER_OUT, MBTORDER_OUT_BY_SYSTEM and MBTORDER_OUT_BY_EXCHANGE cases.
		/// </summary>
		public const string UNABLE_TO_PROCESS_OUT_MESSAGE_STALE_ORDER_ID = "Unable to process out by exchange message - Could not find reference to stale order id : {0}";
		public const string UNABLE_TO_PROCESS_REPLACE_TOKEN_MESSAGE_STALE_ORDER_ID = "Unable to process replace token message - Could not find reference to stale order id : {0}";
		public const string UNABLE_TO_PROCESS_REPLACE_REJECT_MESSAGE_STALE_ORDER_ID = "Unable to process replace reject message - Could not find original replacement request with orderNumber= {0}";
		public const string UNABLE_TO_PROCESS_UNKNOWN_EVENT_TYPE = "Unable to process execution message - unknown event type: {0}";

		/// <summary>
		/// Receives the request's SubscriptionRequestType character as {0}.
		/// </summary>
		public const string BAD_SUBSCRIPTION_REQUEST_TYPE = "MBTrading - bad subscription request type, MBTrading supports only - '1','2' - was: {0}";

		public const string UNABLE_TO_CANCEL_ORDER_BAD_ORIG_CLORD_ID = "MBTrading - unable to send cancel order request, could not find active order with ClOrdID = {0}";
		/// <summary>
		/// Takes OrigClOrdID, the broker order number and the client's reply text, in that order.
		/// </summary>
		public const string UNABLE_TO_CANCEL_ORDER = "MBTrading - unable to send cancel order request, ClOrdID = {0}, OrderNumber = {1}, message = {2}";

		public const string UNABLE_TO_REPLACE_ORDER_BAD_ORIG_CLORD_ID = "MBTrading - unable to send replace order request, could not find active order with ClOrdID = {0}";

		/// <summary>
		/// Prefix for the trace line written when a replace is rejected; the broker message is
		/// appended to it.
		/// </summary>
		public const string REPLACEMENT_REJECTED = "Replacement Rejected: ";
	}
}
