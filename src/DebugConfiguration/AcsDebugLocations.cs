namespace AcsConfig.DebugConfiguration
{
    using System;
    using System.IO;

    using AcsConfig.ApplicationSettings;

    using Axis.Core.Contracts;

    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;
    using CA.Core.IO;
    using CA.Core.Text.FormattingTools;

    /// <summary>
    /// Setup the folder locations so that the currently running executable operates against it's sandboxed beta environment (located under the 'Runtime' folder).
    /// </summary>
    /// <remarks>
    /// Example: When running the container executable the folder locations will be located in the 'Runtime' folder together with a runtime version of the client executable
    /// </remarks>
    public class AcsDebugLocations : AcsLocations
    {
        private const string Runtime = "runtime";

        private const string Components = "Components";

        private const string Installed = "Installed";

        private const string ProgramFilesComponents = "ProgramFiles_Components";

        private const string Server = "Server";

        private const string Databases = "Databases";

        private const string Client = "Client";

        private const string ServiceControl = "Service Control";

        private const string Src = "src";

        private readonly string runtimeFullPath;
        private readonly string versionedClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="AcsDebugLocations"/> class.
        /// </summary>
        /// <param name="productInformation">
        /// The product Information.
        /// </param>
        /// <param name="dynamicPaths">
        /// The path to the executing assembly.
        /// </param>
        public AcsDebugLocations(IProductInformation productInformation, IDynamicPaths dynamicPaths)
            : base(productInformation, dynamicPaths)
        {
            // This layout is only valid in debug builds, so constructing it in a release build
            // fails here.
            Asserter.Requires(Build.IsDebug);

            // The runtime root is resolved once at construction from the assembly location. Every
            // overridden path below is built on it.
            this.runtimeFullPath = this.GetRuntimePath();
            this.versionedClient = "Client " + productInformation.FileVersion;
        }

        /// <inheritdoc cref="AcsLocations.UnversionedServerApplicationPath"/>
        public override string UnversionedServerApplicationPath => Path.Combine(this.runtimeFullPath, CoreFolder, Server);

        /// <inheritdoc cref="AcsLocations.ServerDatabasesFilePath"/>
        public override string ServerDatabasesFilePath => Path.Combine(this.UnversionedServerApplicationPath, Databases);

        /// <inheritdoc cref="AcsLocations.ServiceControlLogsFolderPathCurrentVersion"/>
        public override string ServiceControlLogsFolderPathCurrentVersion
            => Path.Combine(this.runtimeFullPath, CoreFolder, ServiceControl, LogsFolder);

        /// <inheritdoc cref="AcsLocations.ClientSettingsFolderPathCurrentVersion"/>
        public override string ClientSettingsFolderPathCurrentVersion => Path.Combine(this.runtimeFullPath, CoreFolder, this.versionedClient);

        /// <inheritdoc cref="AcsLocations.ClientLogsFolderPathCurrentVersion"/>
        public override string ClientLogsFolderPathCurrentVersion => Path.Combine(this.ClientSettingsFolderPathCurrentVersion, LogsFolder);

        /// <inheritdoc cref="AcsLocations.UserAppSettingsFolderPathCurrentVersion"/>
        public override string UserAppSettingsFolderPathCurrentVersion
        {
            get
            {
                string path = Path.Combine(this.ClientSettingsFolderPathCurrentVersion, UserSettings);
                // Reading the property creates the folder as a side effect, matching the base
                // implementation.
                PathUtilities.CreateDirectoryIfMissing(new DirectoryInfo(path));
                return path;
            }
        }

        /// <inheritdoc cref="AcsLocations.ServerLogsFolderPathCurrentVersion"/>
        public override string ServerLogsFolderPathCurrentVersion => Path.Combine(this.UnversionedServerApplicationPath, LogsFolder);

        /// <inheritdoc cref="AcsLocations.PluginFolderPath"/>
        public override string PluginFolderPath => Path.Combine(this.UnversionedServerApplicationPath, Components);

        /// <inheritdoc cref="AcsLocations.PluginInstalledFolderPath"/>
        public override string PluginInstalledFolderPath => Path.Combine(this.PluginFolderPath, Installed);

        /// <inheritdoc cref="AcsLocations.PluginInstallationPath"/>
        public override string PluginInstallationPath
            => Path.Combine(this.runtimeFullPath, ProgramFilesComponents);

        /// <inheritdoc cref="AcsLocations.PluginDataPath"/>
        public override string PluginDataPath
            => Path.Combine(this.runtimeFullPath, Components);

        /// <summary>
        /// Gets the runtime path.
        /// </summary>
        ///
        /// <returns>
        /// The runtime path.
        /// </returns>
        private string GetRuntimePath()
        {
            // The last "src" in the path is matched case-insensitively. If the assembly directory
            // has no "src", srcIndex is -1 and Substring throws. Example: C:\repo\src\bin\Debug ->
            // C:\repo\runtime.
            int srcIndex = this.ApplicationAssemblyDirectory.LastIndexOf(Src, StringComparison.InvariantCultureIgnoreCase);
            return Path.Combine(
                this.ApplicationAssemblyDirectory.Substring(0, srcIndex),
                Runtime);
        }
    }
}
