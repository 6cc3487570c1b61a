using DrameTix.Data;

namespace DrameTix.File
{
    /// <summary>
    /// The data server that keeps the framework's series in a DataFile.
    /// </summary>
    public class FileDataServer
    {
        private DataFile file;

        public FileDataServer(DataFile file)
        {
            this.file = file;
        }

        public DataFile File
        {
            get { return file; }
        }

        public DataSeriesList GetDataSeries()
        {
            DataSeriesList list = new DataSeriesList();
            foreach (FileSeries series in file.Series)
                list.Add(series);
            return list;
        }

        /// <summary>
        /// The series of that name, or null when there is none.
        /// </summary>
        public IDataSeries GetDataSeries(string name)
        {
            return file.Series[name];
        }

        public IDataSeries AddDataSeries(string name)
        {
            return file.Series.Add(name);
        }

        public void Flush()
        {
            file.Flush();
        }
    }
}
