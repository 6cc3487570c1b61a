namespace DrameTix.QR
{
	/// <summary>
	/// Whether a logged message came from the router (IN) or went to it (OUT).
	/// </summary>
	public enum MessageDirection
	{
		IN,
		OUT,
	}
}
