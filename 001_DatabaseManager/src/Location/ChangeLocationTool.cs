using System;
using System.IO;
using System.Windows.Forms;

using static DrameTix.Framework;

namespace DatabaseManager.Location
{
    /// <summary>
    /// Moves the store to another folder: copies its files there if asked, then makes that folder
    /// the framework's data folder from its next start on.
    /// </summary>
    static class ChangeLocationTool
    {
        public static void Run(Form parentForm)
        {
            DatabaseInfo database = DatabaseInfo.GetDatabase();
            using (ChangeLocationForm form = new ChangeLocationForm(database.Directory))
            {
                if (form.ShowDialog(parentForm) != DialogResult.OK)
                    return;
                try
                {
                    Change(database, form.Info);
                }
                catch (Exception e)
                {
                    MessageBox.Show(parentForm, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(parentForm, "The data folder is now " + form.Info.NewLocation.FullName + "." + Environment.NewLine + "It is used from the next start on.", "Change location", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public static void Change(DatabaseInfo database, ChangeLocationInfo info)
        {
            info.NewLocation.Create();
            // A folder copied onto itself would be emptied: the files are already there.
            if (info.Action == ChangeLocationAction.CopyFiles && Path.GetFullPath(info.NewLocation.FullName).TrimEnd(Path.DirectorySeparatorChar) != Path.GetFullPath(database.Directory.FullName).TrimEnd(Path.DirectorySeparatorChar))
            {
                foreach (DatabaseEntry entry in database.Entries)
                    foreach (DatabaseFileInfo file in entry.Files)
                        if (file.Exists)
                            System.IO.File.Copy(file.FullName, Path.Combine(info.NewLocation.FullName, file.Name), true);
            }
            Installation.SetDataLocation(info.NewLocation);
        }
    }
}
