using System;
using System.Collections.Generic;

using DrameTix.Data;
using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    /// <summary>
    /// Rewrites each series given to Init from the objects that can still be read; the rest are
    /// lost. Result holds the outcome once the dialog has closed.
    /// </summary>
    class RepairDataSeriesForm : SeriesWorkerForm
    {
        private DataFile file;

        public RepairDataSeriesForm()
            : base("Repair data series")
        {
        }

        public OperationResult Result { get; private set; }

        public void Init(DataFile file, FileSeries[] series)
        {
            this.file = file;
            Series = series;
        }

        protected override void Work(FileSeries series)
        {
            List<IDataObject> objects = new List<IDataObject>();
            for (int i = 0; i < series.Count; i++)
            {
                if (CancellationPending)
                    return;
                try
                {
                    objects.Add((IDataObject)series[i]);
                }
                catch (Exception)
                {
                    // An object that can't be read is left out of the rewritten series.
                }
            }
            series.Clear();
            foreach (IDataObject obj in objects)
                series.Add(obj.DateTime, obj);
            file.Flush();
        }

        protected override void Finished(Exception error, bool cancelled)
        {
            Result = new OperationResult(error, cancelled);
        }
    }
}
