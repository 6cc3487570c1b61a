/*
 * Reads and writes a backup as a zip archive holding a "backup.xml" description entry plus entries
 * for database files. Writing goes Create, SetBackupInfo, then CreateEntry, Write and CloseEntry
 * per file, and Close to finish the archive. Reading uses GetBackupInfo for the description, then
 * OpenEntry, Read and CloseEntry per entry, and Close. The write stream, the current read stream
 * and the open archive live in fields that Close releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DrameTix;
using DrameTix.File;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using DatabaseManager.Backup.Xml;

namespace DatabaseManager.Backup
{
    internal class BackupFile
    {
        public const string BACKUP_FILE_EXTENSION = "oqb";

        const string INFO_FILE_NAME = "backup.xml";

        /// <summary>
        /// The archive on disk; every read reopens it by full name, so it must exist before
        /// GetBackupInfo or OpenEntry.
        /// </summary>
        FileInfo file;
        ZipOutputStream outputStream;
        Stream inputStream;
        ZipFile zipFile;
        
        public BackupFile(FileInfo file)
        {
            this.file = file;
        }

        public void Create()
        {
            outputStream = new ZipOutputStream(new FileStream(file.FullName, FileMode.Create));    
            // Entry names are kept as written ("GroupType\\FileName"), the names OpenEntry looks up.
            outputStream.NameTransform = null;
        }

        public void Close()
        {
            if (outputStream != null)
            {
                // Finish writes the zip's central directory, which the archive needs to be read
                // back.
                outputStream.Finish();
                outputStream.Close();
            }

            if (inputStream != null)
                inputStream.Close();

            if (zipFile != null)
            {
                zipFile.Close();
                zipFile = null;
            }
        }
        
        public void Delete()
        {
            file.Delete();
        }

        public void SetBackupInfo(BackupInfo info)
        {
            BackupInfoXmlDocument xmlDoc = new BackupInfoXmlDocument();
            xmlDoc.Options.DateTime.Value = info.DateTime;
            xmlDoc.Options.Description.Value = info.Description;
            xmlDoc.Options.Compression.Value = info.Compression;

            foreach (DatabaseEntry entry in info.Entries)
                xmlDoc.Entries.Add(entry);

            outputStream.PutNextEntry(new ZipEntry(INFO_FILE_NAME));
            // The backup's compression setting is also handed to the stream as its deflate level.
            outputStream.SetLevel(info.Compression);
            {
                MemoryStream stream = new MemoryStream();
                xmlDoc.Save(stream);
                stream.WriteTo(outputStream);
                outputStream.CloseEntry();
            }
        }

        public BackupInfo GetBackupInfo()
        {
            // A local archive separate from the one OpenEntry keeps in the field, so reading the
            // description does not close an open entry.
            ZipFile zipFile = new ZipFile(file.FullName);
            ZipEntry entry = zipFile.GetEntry(INFO_FILE_NAME);
            Stream stream = zipFile.GetInputStream(entry);
            
            // The entry is copied into memory so the archive can be closed before parsing;
            // Position is reset so Load starts at the first byte.
            MemoryStream memoryStream = new MemoryStream();
            byte[] buffer = new Byte[8192];
            int count;
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                memoryStream.Write(buffer, 0, count);
            memoryStream.Position = 0;
            zipFile.Close();

            BackupInfoXmlDocument xmlDoc = new BackupInfoXmlDocument();
            xmlDoc.Load(memoryStream);

            List<DatabaseEntry> entries = new List<DatabaseEntry>();
            foreach (DatabaseEntryXmlNode entryNode in xmlDoc.Entries)
            {
                List<DatabaseFileInfo> fileInfos = new List<DatabaseFileInfo>();
                foreach (FileXmlNode fileNode in entryNode.Files)
                {
                    string path = fileNode.Name.Value;
                    // Format is the extension including the dot, e.g. "Orders\\data.mdf" gives
                    // ".mdf"; a name with no dot makes Substring throw.
                    string format = path.Substring(path.LastIndexOf('.'));
                    fileInfos.Add(new DatabaseFileInfo(path, format, path, fileNode.Size.Value));
                }

                entries.Add(new DatabaseEntry(entryNode.GroupType, fileInfos));
            }

            return new BackupInfo(file, xmlDoc.Options.DateTime.Value, xmlDoc.Options.Description.Value, xmlDoc.Options.Compression.Value, entries);
        }

        public void CreateEntry(string name)
        {
            outputStream.PutNextEntry(new ZipEntry(name));
        }

        public void OpenEntry(string name)
        {
            // Only one archive is kept open; each entry read reopens the file.
            if (zipFile != null)
                zipFile.Close();
            zipFile = new ZipFile(file.FullName);
            ZipEntry entry = zipFile.GetEntry(name);
            inputStream = zipFile.GetInputStream(entry);
        }

        public void CloseEntry()
        {
            if (outputStream != null)
                outputStream.CloseEntry();

            if (inputStream != null)
                inputStream.Close();
        }

        public void Write(byte[] buffer, int count)
        {
            // Only the first count bytes are written, e.g. count 3000 with an 8192-byte buffer
            // writes 3000.
            MemoryStream memoryStream = new MemoryStream(buffer, 0, count);
            memoryStream.WriteTo(outputStream);
        }

        public int Read(byte[] buffer)
        {
            return inputStream.Read(buffer, 0, buffer.Length);
        }
    }
}
