using System.Windows.Forms;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  public class FileViewItem : ListViewItem
  {
    private DataFile file;

    public DataFile File
    {
      get
      {
        return this.file;
      }
    }

    /// <summary>
    /// Groups digits in threes from the right with spaces: 1234567 becomes "1 234 567".
    /// </summary>
    private string FormatSize(long l)
    {
      string text = l.ToString();
      for (int i = text.Length - 3; i > 0; i -= 3)
        text = text.Insert(i, " ");
      return text;
    }
  }
}
