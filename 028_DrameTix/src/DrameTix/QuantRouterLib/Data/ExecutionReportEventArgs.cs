/*
 * Event argument that wraps one ExecutionReport, which only the constructor can set and which can
 * be null.
 */
using System;
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class ExecutionReportEventArgs : EventArgs
	{
		public ExecutionReport Report
		{
			get;
			private set;
		}

		public ExecutionReportEventArgs(ExecutionReport report)
		{
			this.Report = report;
		}
	}
}
