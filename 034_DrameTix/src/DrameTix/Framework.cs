using System;
using System.IO;

namespace DrameTix
{
    /// <summary>
    /// The framework's entry point: its installation folders and configuration. Init() must be
    /// called once at a program's start.
    /// </summary>
    public static class Framework
    {
        private const string LockFileName = "running.lock";

        private static FileStream runningLock;
        private static FrameworkInstallation installation;
        private static FrameworkConfiguration configuration = new FrameworkConfiguration();

        /// <summary>
        /// The folders of this user's installation under the application-data folder.
        /// </summary>
        public static FrameworkInstallation Installation
        {
            get
            {
                if (installation == null)
                    installation = new FrameworkInstallation();
                return installation;
            }
        }

        public static FrameworkConfiguration Configuration
        {
            get { return configuration; }
        }

        /// <summary>
        /// True while another process of this user holds the framework's lock file. The first call
        /// in a process that finds it free takes the lock and keeps it until the process ends. A
        /// byte-range lock is used because a named mutex is not shared between processes on Mono.
        /// </summary>
        public static bool IsAlreadyRunning
        {
            get
            {
                if (runningLock != null)
                    return false;
                DirectoryInfo root = FrameworkInstallation.GetRoot();
                root.Create();
                FileStream stream = new FileStream(Path.Combine(root.FullName, LockFileName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    stream.Lock(0, 1);
                }
                catch (IOException)
                {
                    stream.Close();
                    return true;
                }
                runningLock = stream;
                return false;
            }
        }

        /// <summary>
        /// Prepares the installation: reads the folders anew and creates those that are missing.
        /// </summary>
        public static void Init()
        {
            installation = new FrameworkInstallation();
            installation.CreateDirectories();
        }
    }

    public class FrameworkConfiguration
    {
        public FrameworkConfiguration()
        {
            DefaultCurrency = "USD";
        }

        public string DefaultCurrency { get; set; }
    }

    /// <summary>
    /// The installation's folders. The data store's folder can be moved: its path is kept in the
    /// file data.location under the root and read at the next start.
    /// </summary>
    public class FrameworkInstallation
    {
        private const string LocationFileName = "data.location";

        private readonly DirectoryInfo root;

        public FrameworkInstallation()
        {
            root = GetRoot();
            string locationFile = Path.Combine(root.FullName, LocationFileName);
            string data = System.IO.File.Exists(locationFile) ? System.IO.File.ReadAllText(locationFile).Trim() : "";
            QUANTDAT = new DirectoryInfo(data.Length > 0 ? data : Path.Combine(root.FullName, "data"));
            LogDir = new DirectoryInfo(Path.Combine(root.FullName, "logs"));
            IniDir = new DirectoryInfo(Path.Combine(root.FullName, "ini"));
            TempDir = new DirectoryInfo(Path.Combine(root.FullName, "temp"));
            FIXDir = new DirectoryInfo(Path.Combine(root.FullName, "FIX"));
            HelpDir = new DirectoryInfo(Path.Combine(root.FullName, "help"));
        }

        internal static DirectoryInfo GetRoot()
        {
            return new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DrameTix"));
        }

        public DirectoryInfo QUANTDAT { get; private set; }
        public DirectoryInfo LogDir { get; private set; }
        public DirectoryInfo IniDir { get; private set; }
        public DirectoryInfo TempDir { get; private set; }
        public DirectoryInfo FIXDir { get; private set; }
        public DirectoryInfo HelpDir { get; private set; }

        /// <summary>
        /// Makes the given folder the data store's folder from the next start on.
        /// </summary>
        public void SetDataLocation(DirectoryInfo directory)
        {
            root.Create();
            System.IO.File.WriteAllText(Path.Combine(root.FullName, LocationFileName), directory.FullName);
        }

        internal void CreateDirectories()
        {
            foreach (DirectoryInfo directory in new DirectoryInfo[] { root, QUANTDAT, LogDir, IniDir, TempDir, FIXDir, HelpDir })
                directory.Create();
        }
    }
}
