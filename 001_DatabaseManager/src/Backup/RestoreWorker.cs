/*
 * Copies each file of a backup archive into a target folder. Init opens the archive named by
 * info.File, the base Worker's loop calls ProcessFile for each listed file, and Done closes the
 * archive. Each entry is streamed out in BUFFER_SIZE chunks to a path checked by GetTargetPath.
 */
using System;
using System.IO;

namespace DatabaseManager.Backup
{
	class RestoreWorker : Worker
	{
		private DirectoryInfo directory;

		public RestoreWorker(DirectoryInfo directory, BackupInfo info)
			: base(info)
		{
			this.directory = directory;
		}

		protected override void Init()
		{
			this.backupFile = new BackupFile(info.File);
		}

		protected override void Done(bool commit)
		{
			// The commit flag is ignored here, so stopping or failing only closes the archive and
			// leaves any files already written in place.
			backupFile.Close();
		}

		protected override void ProcessFile(DatabaseGroupType groupType, DatabaseFileInfo file)
		{
			FileStream fstream = new FileStream(GetTargetPath(file.Name), FileMode.Create);
			// Archive entries are keyed as group type, a backslash, then file name, for example
			// "Data\\main.mdf".
			backupFile.OpenEntry(String.Format("{0}\\{1}", groupType, file.Name));

			byte[] buffer = new byte[BUFFER_SIZE];
			int readCount = -1;
			// Reading stops when Read returns 0. Clearing doWork breaks out between chunks, so a
			// stopped restore leaves a partial target file.
			while ((readCount = backupFile.Read(buffer)) != 0)
			{
				if (!doWork)
					break;

				fstream.Write(buffer, 0, readCount);

				AddToProgress(readCount);
			}

			backupFile.CloseEntry();
			fstream.Close();
		}

		private string GetTargetPath(string name)
		{
			string baseDir = directory.FullName;
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;

			string path = Path.GetFullPath(baseDir + name);
			// Appending the separator first makes the prefix test exact, so a name such as
			// "..\\other.mdf" that resolves outside the folder is rejected.
			if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
				throw new IOException(String.Format("File name '{0}' points outside the restore folder.", name));

			return path;
		}
	}
}
