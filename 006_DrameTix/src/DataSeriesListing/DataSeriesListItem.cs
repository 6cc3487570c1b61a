/*
 * List view row that shows a data series' name as its text and keeps the series, so the picker can
 * get it back from the selected rows.
 */
using System.Windows.Forms;

using DrameTix.Instruments;
using DrameTix.Data;
using DrameTix.FIX;

namespace DataSeriesListing {
	internal class DataSeriesListItem : ListViewItem {
        private IDataSeries dataSeries;

        internal DataSeriesListItem(IDataSeries dataSeries) : base(dataSeries.Name) {
            this.dataSeries = dataSeries;
        }

        internal IDataSeries GetDataSeries() {
            return dataSeries;
        }
	}
}
