using System.IO;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// A file of the import page's list: its name, the objects read from it, and its status.
	/// </summary>
	public class FileViewItem : ListViewItem
	{
		private FileInfo file;

		public FileViewItem(FileInfo file) : base(new string[] { file.Name, "", "" })
		{
			this.file = file;
			this.SetFileStatus(FileStatus.Waiting);
		}

		public FileInfo File
		{
			get { return this.file; }
		}

		/// <summary>
		/// The status's name; the image is the waiting, running, done or failed one.
		/// </summary>
		public void SetFileStatus(FileStatus status)
		{
			this.SubItems[2].Text = status.ToString();
			switch (status)
			{
				case FileStatus.Waiting:
					this.ImageIndex = 0;
					break;
				case FileStatus.Importing:
				case FileStatus.Testing:
					this.ImageIndex = 1;
					break;
				case FileStatus.DoneOk:
					this.ImageIndex = 2;
					break;
				default:
					this.ImageIndex = 3;
					break;
			}
		}

		/// <summary>
		/// -1 leaves the count empty.
		/// </summary>
		public void SetObjectCount(int count)
		{
			this.SubItems[1].Text = count < 0 ? "" : count.ToString();
		}
	}
}
