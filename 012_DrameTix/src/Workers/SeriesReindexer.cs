/*
 * Reindexes a list of file series in order with one indexer. It raises events before and after
 * each series, tracks percent done, and raises a completion event however the loop ends.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DrameTix.File;
using DrameTix.File.Indexing;

namespace Workers
{
  class SeriesReindexer
  {
    private ArrayList seriesList;
    private Indexer indexer;
    private int progress;
    
    internal SeriesReindexer(ArrayList list, Indexer ix)
    {
      this.seriesList = list;
      this.indexer = ix;
      this.progress = 0;
    }

    internal int GetProgress()
    {
      return this.progress;
    }

    internal void ReindexAll()
    {
      try
      {
        for (int i = 0; i < this.seriesList.Count; i++)
        {
          FileSeries fs = this.seriesList[i] as FileSeries;
          if (this.SeriesProcessing != null)
            this.SeriesProcessing(new SeriesEventArgs(fs));
          fs.Reindex(this.indexer);
          // Integer percent after each series: with 3 series it is 33, 66, then 100.
          this.progress = (i + 1) * 100 / this.seriesList.Count;
          if (this.SeriesProcessed != null)
            this.SeriesProcessed(new SeriesEventArgs(fs));
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.ToString());
      }
      finally
      {
        // Runs even after an error, so listeners learn the run stopped; progress keeps its last
        // value.
        if (this.Completed != null)
          this.Completed(this, EventArgs.Empty);
      }
    }

    internal event EventHandler Completed;

    internal event SeriesEventHandler SeriesProcessing;

    internal event SeriesEventHandler SeriesProcessed;
  }
}
