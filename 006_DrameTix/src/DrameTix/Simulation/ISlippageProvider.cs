/*
 * Contract for deriving an execution price from an execution report; its type converter attribute
 * controls design-time text conversion.
 */
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.FIXData;
using System.ComponentModel;
using SimulatorConverters;

namespace DrameTix.Simulation
{
	[TypeConverter(typeof(SimulatorConverter))]
	public interface ISlippageProvider
	{
		
		double GetExecutionPrice(ExecutionReport report);
	}
}
