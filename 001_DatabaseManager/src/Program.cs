/*
 * Starts the Windows Forms application with the main database manager window. The running-instance
 * check comes before DrameTix.Framework.Init, so a second instance shows a message and exits
 * without initializing the framework.
 */
using System;
using System.Windows.Forms;

namespace DatabaseManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (DrameTix.Framework.IsAlreadyRunning)
            {
                MessageBox.Show("Cannot start Database Manager because another instance of application is already running.", "Database Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DrameTix.Framework.Init();
            Application.Run(new DatabaseManagerForm());
        }
    }
}
