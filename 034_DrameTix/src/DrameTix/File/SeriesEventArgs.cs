/*
 * Hands the FileSeries an event concerns to handlers, which take only these arguments.
 */
using System;

namespace DrameTix.File
{
    public delegate void SeriesEventHandler(SeriesEventArgs e);

    public class SeriesEventArgs : EventArgs
    {
        public SeriesEventArgs(FileSeries series)
        {
            Series = series;
        }

        public FileSeries Series { get; private set; }
    }
}
