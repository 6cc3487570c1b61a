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
            // Mono's machine registry: what a test writes there stays in the test's folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(ConfigHome, "registry"));
            Framework.Init();
            // The framework's store is opened before a test rewrites the files of its folder.
            Instruments.DataManager.Server.Flush();
        }

        /// <summary>
        /// Empties the framework's store folder. Tests that write files there that are no store,
        /// or a store of their own, call it at their end, so the tests that open the framework's
        /// store (DataManager) find it readable.
        /// </summary>
        public static void ClearStore()
        {
            foreach (FileInfo file in Framework.Installation.QUANTDAT.GetFiles())
                file.Delete();
        }
    }
}
