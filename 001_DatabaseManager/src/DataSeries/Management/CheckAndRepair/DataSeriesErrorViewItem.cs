/*
 * Turns a DataSeriesError into a three-column list view row showing the series name, the exception
 * message and a summary of what can be recovered, and keeps the error on the item for later
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    internal class DataSeriesErrorViewItem : ListViewItem
    {
        public DataSeriesErrorViewItem(DataSeriesError error)
            : base(new string[3])
        {
            this.Error = error;
            this.SubItems[0].Text = error.Series.Name;
            this.SubItems[1].Text = error.Exception.Message;

            // Only recovery facts that are present are listed, so with none the third column is
            // empty; a count of 5 plus only a first time gives "5 objects; from <time>".
            List<string> details = new List<string>();
            if (error.RecoverableObjectCount != null)
                details.Add(string.Format("{0} objects", error.RecoverableObjectCount.Value));
            if (error.FirstRecoverableDateTime != null)
                details.Add(string.Format("from {0}", error.FirstRecoverableDateTime.Value));
            if (error.LastRecoverableDateTime != null)
                details.Add(string.Format("to {0}", error.LastRecoverableDateTime.Value));

            this.SubItems[2].Text = string.Join("; ", details);
        }

        public DataSeriesError Error { get; private set; }
    }
}
