using System;
using System.IO;

namespace DrameTix.Shared.Data.Import.CSV
{
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public delegate void FileEventHandler(object sender, FileEventArgs e);

	/// <summary>
	/// A line the engine could not read: the file, the line's number from 1, its text and why.
	/// </summary>
	public class ErrorEventArgs : EventArgs
	{
		private FileInfo file;
		private int lineNumber;
		private string line;
		private string message;

		public ErrorEventArgs(FileInfo file, int lineNumber, string line, string message)
		{
			this.file = file;
			this.lineNumber = lineNumber;
			this.line = line;
			this.message = message;
		}

		public FileInfo File
		{
			get { return this.file; }
		}

		public int LineNumber
		{
			get { return this.lineNumber; }
		}

		public string Line
		{
			get { return this.line; }
		}

		public string Message
		{
			get { return this.message; }
		}
	}

	/// <summary>
	/// For the whole import, the number of files done; for the current file, the percent of its
	/// lines read.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		private int progress;

		public ProgressEventArgs(int progress)
		{
			this.progress = progress;
		}

		public int Progress
		{
			get { return this.progress; }
		}
	}

	/// <summary>
	/// A file's new status and the number of objects read from it so far.
	/// </summary>
	public class FileEventArgs : EventArgs
	{
		private FileInfo file;
		private FileStatus status;
		private int objectCount;

		public FileEventArgs(FileInfo file, FileStatus status, int objectCount)
		{
			this.file = file;
			this.status = status;
			this.objectCount = objectCount;
		}

		public FileInfo File
		{
			get { return this.file; }
		}

		public FileStatus Status
		{
			get { return this.status; }
		}

		public int ObjectCount
		{
			get { return this.objectCount; }
		}
	}
}
