/*
 * The outcome of an operation: the exception it failed with, if any, and whether it was cancelled.
 */
using System;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    class OperationResult
    {
        public OperationResult(Exception error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
        }

        public Exception Error { get; private set; }
        public bool Cancelled { get; private set; }
    }
}
