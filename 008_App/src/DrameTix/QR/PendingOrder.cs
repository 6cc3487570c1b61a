namespace DrameTix.QR
{
	/// <summary>
	/// An order sent to the router: the ClOrdID its reports are given.
	/// </summary>
	internal class PendingOrder
	{
		private string clOrdId;

		public PendingOrder(string clOrdId)
		{
			this.clOrdId = clOrdId;
		}

		/// <summary>
		/// The order's ClOrdID, under the name QuantRouter calls it by.
		/// </summary>
		public string GetClOrdID()
		{
			return this.clOrdId;
		}
	}
}
