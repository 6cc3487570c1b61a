namespace QuickFixBridge
{
	/// <summary>
	/// Marks a security definition request as sent; it holds nothing.
	/// </summary>
	class Placeholder
	{
	}
}
