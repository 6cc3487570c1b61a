using System;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    /// <summary>
    /// A series that failed its check: the first exception its reading threw, and how many of
    /// its objects could still be read, between which times (null when none could).
    /// </summary>
    class DataSeriesError
    {
        public DataSeriesError(FileSeries series, Exception exception, int? recoverableObjectCount, DateTime? firstRecoverableDateTime, DateTime? lastRecoverableDateTime)
        {
            Series = series;
            Exception = exception;
            RecoverableObjectCount = recoverableObjectCount;
            FirstRecoverableDateTime = firstRecoverableDateTime;
            LastRecoverableDateTime = lastRecoverableDateTime;
        }

        public FileSeries Series { get; private set; }
        public Exception Exception { get; private set; }
        public int? RecoverableObjectCount { get; private set; }
        public DateTime? FirstRecoverableDateTime { get; private set; }
        public DateTime? LastRecoverableDateTime { get; private set; }
    }
}
