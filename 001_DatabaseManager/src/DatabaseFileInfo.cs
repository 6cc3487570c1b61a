using System.IO;

namespace DatabaseManager
{
    internal class DatabaseFileInfo
    {
        /// <summary>
        /// Entries built from known values are always marked as existing.
        /// </summary>
        public DatabaseFileInfo(string name, string extension, string fullName, long length)
        {
            this.Name = name;
            this.Extension = extension;
            this.FullName = fullName;
            this.Length = length;
            this.Exists = true;
        }

        /// <summary>
        /// A missing file is kept with Length 0 and Exists false, so group totals still add up
        /// without throwing.
        /// </summary>
        public DatabaseFileInfo(FileInfo file)
            : this(file.Name, file.Extension, file.FullName, 0)
        {
            // FileInfo.Length throws for a file that does not exist, so it is read only after this
            // check.
            if (file.Exists)
            {
                this.Length = file.Length;
            }
            else
            {
                this.Exists = false;
            }
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the string representing the extension part of the file.
        /// </summary>
        public string Extension { get; private set; }

        /// <summary>
        /// Gets the full path of the directory or file.
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// Gets the size, in bytes, of the current file.
        /// </summary>
        public long Length { get; private set; }

        /// <summary>
        /// Gets true if a file or directory exists; otherwise, false.
        /// </summary>
        public bool Exists { get; private set; }
    }
}
