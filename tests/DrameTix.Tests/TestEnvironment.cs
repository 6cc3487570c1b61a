using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace DrameTix.Tests
{
    /// <summary>
    /// Points the application-data folder, and so the framework's installation, at a temporary
    /// folder before any test runs, so no run touches another's data.
    /// </summary>
    internal static class TestEnvironment
    {
        public static string ConfigHome { get; private set; }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            ConfigHome = Path.Combine(Path.GetTempPath(), "drametix-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ConfigHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Framework.Init();
            // The framework's store is opened first: the backup tests fill its folder with random
            // files, which a store opened after them would read as its own.
            _ = DrameTix.Instruments.DataManager.Server;
        }
    }
}
