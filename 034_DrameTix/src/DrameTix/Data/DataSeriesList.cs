/*
 * Keeps series in an untyped ArrayList in the order added, and the indexer casts each item back to
 * IDataSeries. Add accepts duplicates and null, and an index out of range throws
 * ArgumentOutOfRangeException.
 */
using System.Collections;

namespace DrameTix.Data
{
    /// <summary>
    /// The series a data server holds.
    /// </summary>
    public class DataSeriesList : IEnumerable
    {
        private ArrayList list = new ArrayList();

        public int Count
        {
            get { return list.Count; }
        }

        public IDataSeries this[int index]
        {
            get { return (IDataSeries)list[index]; }
        }

        public void Add(IDataSeries series)
        {
            list.Add(series);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
