using MBTCOMLib;

namespace DrameTix.MBT
{
	public partial class MBTrading
	{
		/// <summary>
		/// The first call creates the communication manager, which creates the quote and order
		/// clients, and joins their events to the handlers; each call then logs in. Connected
		/// follows once both quote servers have opened.
		/// </summary>
		public void Connect()
		{
			if (IsConnected) return;

			if (comMgr == null)
			{
				comMgr = new MbtComMgr();
				orderClient = comMgr.OrderClient;

				comMgr.Quotes.OnQuoteConnectionStateChange += OnQuoteConnectionStateChange;

				orderClient.OnOrderPendingNew += OnOrderPendingNew;
				orderClient.OnOrderAcknowledge += OnOrderAcknowledge;
				orderClient.OnOrderModified += OnOrderModified;
				orderClient.OnOrderPendingCancel += OnOrderPendingCancel;
				orderClient.OnOrderPendingReplace += OnOrderPendingReplace;
				orderClient.OnOrderRejected += OnOrderRejected;
				orderClient.OnOrderHistory += OnOrderHistory;
			}

			comMgr.EnableSplash = enableSplash;
			orderClient.SilentMode = silentMode;

			if (!comMgr.DoLogin(host, login, password))
				OnProviderError(Language.LOGIN_FAILED);
		}
	}
}
