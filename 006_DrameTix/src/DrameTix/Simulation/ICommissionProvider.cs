/*
 * Contract for commission calculation: a settable commission type and amount, plus a method that
 * turns an execution report and its order into FIX commission data.
 */
using DrameTix.Execution;
using DrameTix.FIX;
using System.ComponentModel;
using StringConverters;


namespace DrameTix.Simulation
{
	[TypeConverter(typeof(ToStringConverter))]
	public interface ICommissionProvider
	{
		
		CommType CommType
		{
			get;
			set;
		}

		
		double Commission
		{
			get;
			set;
		}

		
		FIXCommissionData GetCommissionData(ExecutionReport report, SingleOrder order);
	}
}
