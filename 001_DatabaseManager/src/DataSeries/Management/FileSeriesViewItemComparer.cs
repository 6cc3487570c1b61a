/*
 * Sorts file series rows by one chosen column and keeps a separate direction for each column.
 * SortByColumn selects the column and flips that column's sign. Compare then orders two
 * FileSeriesViewItem rows by the matching series property and multiplies the result by that sign.
 */
using System;
using System.Collections;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management
{
    class FileSeriesViewItemComparer : IComparer
    {
        /// <summary>
        /// Holds one sign per column, where 1 is ascending and -1 is descending. Name starts at 1,
        /// so the first click on name turns it descending, while the first click on any other
        /// column turns it ascending.
        /// </summary>
        int[] sortOrders;
        int columnIndex;

        public FileSeriesViewItemComparer()
        {
            sortOrders = new int[] { 1, -1, -1, -1, -1, -1};
            columnIndex = 0;
        }

        public void SortByColumn(int columnIndex)
        {
            this.columnIndex = columnIndex;
            // Every call flips the sign, so returning to a column reverses the direction it last
            // had; indexes outside 0 to 5 throw here.
            sortOrders[columnIndex] *= -1;
        }

        public int Compare(object x, object y)
        {
            FileSeries series1 = (x as FileSeriesViewItem).Series;
            FileSeries series2 = (y as FileSeriesViewItem).Series;
            int ret = 0;
            switch (columnIndex)
            {
                case 0:
                    ret = String.Compare(series1.Name, series2.Name); 
                    break;
                case 1:
                    ret = series1.Count.CompareTo(series2.Count); 
                    break;
                case 2:
                    // An empty series counts as DateTime.MinValue, so it comes before every dated
                    // series in ascending order.
                    DateTime dt1 = series1.Count == 0 ? DateTime.MinValue : series1.FirstDateTime;
                    DateTime dt2 = series2.Count == 0 ? DateTime.MinValue : series2.FirstDateTime;
                    ret = DateTime.Compare(dt1, dt2);
                    break;
                case 3:
                    DateTime dt3 = series1.Count == 0 ? DateTime.MinValue : series1.LastDateTime;
                    DateTime dt4 = series2.Count == 0 ? DateTime.MinValue : series2.LastDateTime;
                    ret = DateTime.Compare(dt3, dt4);
                    break;
                case 4:
                    ret = series1.Indexer.CompareTo(series2.Indexer);
                    break;
                case 5:
                    ret = series1.IndexStatus.CompareTo(series2.IndexStatus);
                    break;
            }
            ret = ret * sortOrders[columnIndex];
            return ret;
        }
    }
}
