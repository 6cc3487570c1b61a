using System;
using DrameTix.Data;

namespace DrameTix.Simulation
{
    /// <summary>
    /// One object of a data series as the simulator hands it on, with the series it comes from.
    /// </summary>
    public class SeriesObjectEventArgs : EventArgs
    {
        private IDataSeries series;
        private IDataObject obj;

        public SeriesObjectEventArgs(IDataSeries series, IDataObject obj)
        {
            this.series = series;
            this.obj = obj;
        }

        public IDataSeries Series
        {
            get { return series; }
        }

        public IDataObject Object
        {
            get { return obj; }
        }
    }
}
