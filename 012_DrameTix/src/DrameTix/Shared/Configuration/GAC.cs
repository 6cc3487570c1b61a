namespace DrameTix.Shared.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The machine's global assembly cache. Each assembly lies in it as
    /// cache/name/version folder/file, so the cache's folder is the one two levels above the file
    /// of an assembly loaded from it.
    /// </summary>
    internal static class GAC
    {
        public static AssemblyName[] Assemblies
        {
            get
            {
                List<AssemblyName> names = new List<AssemblyName>();
                DirectoryInfo cache = new FileInfo(typeof(Form).Assembly.Location).Directory.Parent.Parent;
                foreach (DirectoryInfo name in cache.GetDirectories())
                {
                    foreach (DirectoryInfo version in name.GetDirectories())
                    {
                        foreach (FileInfo file in version.GetFiles(name.Name + ".*"))
                        {
                            try
                            {
                                names.Add(AssemblyName.GetAssemblyName(file.FullName));
                            }
                            catch (BadImageFormatException)
                            {
                                // A file beside the assembly, such as its debug symbols.
                            }
                        }
                    }
                }
                return names.ToArray();
            }
        }
    }
}
