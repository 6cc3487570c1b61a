/*
 * Builds a six-column list row for a data file when constructed, counting objects across its
 * series and measuring files in its directory on disk; counts are shown with digits grouped by
 * spaces.
 */
using System.Windows.Forms;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  public class FileViewItem : ListViewItem
  {
    private DataFile file;

    /// <summary>
    /// Name, folder, series, objects, the size of the data and of all the file's files in bytes.
    /// </summary>
    public FileViewItem(DataFile file, int imageIndex) : base(new string[6], imageIndex)
    {
      this.file = file;
      long objects = 0;
      foreach (FileSeries series in file.Series)
        objects += series.Count;
      long size = 0;
      // Only files directly inside the directory are summed; subdirectories are not searched.
      foreach (System.IO.FileInfo info in file.Directory.GetFiles())
        size += info.Length;
      this.SubItems[0].Text = file.Name;
      this.SubItems[1].Text = file.Directory.FullName;
      this.SubItems[2].Text = file.Series.Count.ToString();
      this.SubItems[3].Text = this.FormatSize(objects);
      // Throws FileNotFoundException if the directory has no .data file, because FileInfo.Length
      // needs an existing file.
      this.SubItems[4].Text = this.FormatSize(new System.IO.FileInfo(System.IO.Path.Combine(file.Directory.FullName, ".data")).Length);
      this.SubItems[5].Text = this.FormatSize(size);
    }

    public DataFile File
    {
      get
      {
        return this.file;
      }
    }

    private string FormatSize(long l)
    {
      string text = l.ToString();
      // Inserts a space every three digits from the right: "1234567" gets a space at 4, then at 1,
      // giving "1 234 567".
      for (int i = text.Length - 3; i > 0; i -= 3)
        text = text.Insert(i, " ");
      return text;
    }
  }
}
