using System;
using System.Collections.Generic;

using DrameTix.Data;
using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    /// <summary>
    /// Reads every object of each series given to Init; a series with objects that can't be read
    /// is reported with the first exception, and how many objects could be read between which
    /// times. Report holds the outcome once the dialog has closed.
    /// </summary>
    class CheckDataSeriesForm : SeriesWorkerForm
    {
        private List<DataSeriesError> errors = new List<DataSeriesError>();

        public CheckDataSeriesForm()
            : base("Check data series")
        {
        }

        public CheckReport Report { get; private set; }

        public void Init(FileSeries[] series)
        {
            Series = series;
        }

        protected override void Work(FileSeries series)
        {
            Exception exception = null;
            int recoverable = 0;
            DateTime? first = null;
            DateTime? last = null;
            for (int i = 0; i < series.Count && !CancellationPending; i++)
            {
                try
                {
                    IDataObject obj = (IDataObject)series[i];
                    recoverable++;
                    if (first == null)
                        first = obj.DateTime;
                    last = obj.DateTime;
                }
                catch (Exception e)
                {
                    if (exception == null)
                        exception = e;
                }
            }
            if (exception != null)
                errors.Add(new DataSeriesError(series, exception, recoverable, first, last));
        }

        protected override void Finished(Exception error, bool cancelled)
        {
            Report = new CheckReport(error, cancelled, errors.ToArray());
        }
    }
}
