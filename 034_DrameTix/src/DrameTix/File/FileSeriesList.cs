using System;
using System.Collections;
using System.Collections.Generic;

using DrameTix.File.Indexing;

namespace DrameTix.File
{
    /// <summary>
    /// The series of a DataFile by name. Adding, removing and renaming a series is written to the
    /// file's header at once.
    /// </summary>
    public class FileSeriesList : IEnumerable
    {
        private DataFile file;
        private List<FileSeries> list = new List<FileSeries>();

        internal FileSeriesList(DataFile file)
        {
            this.file = file;
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// The series of that name, or null when the file has none.
        /// </summary>
        public FileSeries this[string name]
        {
            get { return list.Find(delegate (FileSeries series) { return series.Name == name; }); }
        }

        public FileSeries this[int index]
        {
            get { return list[index]; }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public FileSeries Add(string name)
        {
            if (Contains(name))
                throw new ArgumentException("The data file already has a series named " + name);
            FileSeries series = new FileSeries(file, file.NextSeriesId(), name, Indexer.DateTime, new List<Block>(), true);
            list.Add(series);
            file.WriteHeader();
            return series;
        }

        /// <summary>
        /// Removes the series from the file; its objects stay in .data until a defragmentation.
        /// </summary>
        public void Remove(string name)
        {
            FileSeries series = this[name];
            if (series == null)
                throw new ArgumentException("The data file has no series named " + name);
            list.Remove(series);
            file.WriteHeader();
        }

        public void Rename(string name, string newName)
        {
            FileSeries series = this[name];
            if (series == null)
                throw new ArgumentException("The data file has no series named " + name);
            if (Contains(newName))
                throw new ArgumentException("The data file already has a series named " + newName);
            series.Name = newName;
            file.WriteHeader();
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToArray().GetEnumerator();
        }

        internal void Load(FileSeries series)
        {
            list.Add(series);
        }
    }
}
