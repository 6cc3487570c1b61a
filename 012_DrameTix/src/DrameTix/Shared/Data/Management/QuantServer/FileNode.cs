using System.Windows.Forms;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  /// <summary>
  /// Tree node that exposes its DataFile through File.
  /// </summary>
  public class FileNode : TreeNode
  {
    private DataFile file;

    public DataFile File
    {
      get
      {
        return this.file;
      }
    }
  }
}
