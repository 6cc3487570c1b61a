namespace DrameTix.QR
{
	/// <summary>
	/// An order sent to the router: the ClOrdID its reports are given.
	/// </summary>
	internal class PendingOrder
	{
		public PendingOrder(string clOrdId)
		{
			this.ClOrdID = clOrdId;
		}

		public string ClOrdID { get; private set; }
	}
}
