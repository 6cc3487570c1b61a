/*
 * The outcome of a check, adding the data series errors found to the base error and cancellation
 * state.
 */
using System;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    class CheckReport : OperationResult
    {
        public CheckReport(Exception error, bool cancelled, DataSeriesError[] errors)
            : base(error, cancelled)
        {
            Errors = errors;
        }

        public DataSeriesError[] Errors { get; private set; }
    }
}
