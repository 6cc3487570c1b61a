/*
 * Tree node showing a data file's name, with one image for the normal and selected states, and
 * holding that file.
 */
using System.Windows.Forms;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  public class FileNode : TreeNode
  {
    private DataFile file;

    public FileNode(DataFile file, int imageIndex) : base(file.Name, imageIndex, imageIndex)
    {
      this.file = file;
    }

    public DataFile File
    {
      get
      {
        return this.file;
      }
    }
  }
}
