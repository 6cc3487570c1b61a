/*
 * Wraps an indexer, exposing it unchanged and delegating ToString to it so the holder shows the
 * indexer's own text.
 */
using DrameTix.File;
using DrameTix.File.Indexing;

namespace Ui
{
  internal class IndexerHolder
  {
    private Indexer indexer;

    internal IndexerHolder(Indexer indexer)
    {
      this.indexer = indexer;
    }

    internal Indexer Indexer
    {
      get
      {
        return this.indexer;
      }
    }

    public override string ToString()
    {
      return this.indexer.ToString();
    }
  }
}
