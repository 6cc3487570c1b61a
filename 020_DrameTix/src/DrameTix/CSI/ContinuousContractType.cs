namespace DrameTix.CSI
{
	/// <summary>
	/// The kind of continuous futures series a RollLogic code builds; its first letter names it
	/// (N, B, F, R, P, G, C).
	/// </summary>
	public enum ContinuousContractType
	{
		Nth,
		Back,
		Forward,
		Ratio,
		Perpetual,
		Gann,
		Cash
	}
}
