/*
 * Resolves paths at run time from the executing assembly's location and the machine-wide common
 * application data folder. Every member is virtual, so a subclass can substitute other paths.
 */
namespace AcsConfig.ApplicationSettings
{
    using System;
    using System.IO;
    using System.Reflection;

    public class DynamicPaths : IDynamicPaths
    {
        public virtual string InstallationPath
        {
            get
            {
                // Climbs two folders up from the assembly directory, so C:\App\bin\x64 gives
                // C:\App.
                return new DirectoryInfo(this.ApplicationAssemblyPath).Parent.Parent.FullName;
            }
        }

        public virtual string ApplicationAssemblyPath => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        public virtual string ApplicationDataPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
    }
}
