/*
 * Adds no members of its own and passes its name and value strings unchanged to the
 * BrokerInfoField constructor.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class BrokerPositionField : BrokerInfoField
	{
		public BrokerPositionField(string name, string value) : base(name, value)
		{
		}
	}
}
