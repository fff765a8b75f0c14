namespace AcsConfig.ApplicationSettings
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    using CA.Core;
    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;
    using CA.Core.IO;
    using CA.Core.Text.FormattingTools;

    /// <summary>
    /// Determine the folder locations without running in sandbox. But creates foundation for other Locations implementations that do run sandboxed by inheritance.
    /// </summary>
    /// <remarks>
    /// Example: When running the container executable the folder locations will be located in the 'ProgramData', 'Program Files' and other Windows specific special locations.
    /// </remarks>
    public class AcsLocations : ILocations
    {
        protected const string LicenseAgreementFileName = "LicenseAgreement.rtf";

        protected const string ClientSettings = "ClientSettings.xml";

        protected const string HotkeySettings = "HotkeySettings.xml";

        protected const string ClientDialogSettings = "ClientDialogSettings.xml";

        protected const string DialogSettings = "DialogSettings";

        protected const string UserSettings = "UserSettings";

        protected const string CoreFolder = "Core";

        protected const string PluginsFolder = "Components";

        protected const string LogsFolder = "Logs";
        private readonly IDynamicPaths _dynamicPaths;

        /// <summary>
        /// Initializes a new instance of the <see cref="AcsLocations"/> class.
        /// </summary>
        /// <param name="productInformation">
        /// The product information.
        /// </param>
        /// <param name="dynamicPaths">
        /// Provides a way to get the installation path and executing assembly path without using statics or a concrete implementation.
        /// </param>
        public AcsLocations(IProductInformation productInformation, IDynamicPaths dynamicPaths)
        {
            // Not null-checked, unlike productInformation. A null value only fails later, when a
            // path property is read.
            this._dynamicPaths = dynamicPaths;

            this.ProductInformation = productInformation ?? throw new ArgumentNullException(nameof(productInformation));
        }

        /// <summary>
        /// Gets the path to Application settings folder for the server
        /// </summary>
        public virtual string UnversionedServerApplicationPath
        {
            get
            {
                // we don't want a versioned path here because it's not possible to upgrade a db
                // to the next version with a versioned db path
                var applicationData = Path.Combine(this._dynamicPaths.ApplicationDataPath, this.ProductInformation.CompanyName);
                string serverProductName = StringFormat.InvariantCulture(
                    "{0} {1}",
                    this.ProductInformation.ProductName,
                    "Server");

                applicationData = Path.Combine(applicationData, serverProductName);
                return applicationData;
            }
        }

        /// <summary>
        /// Gets the server corporate database directory path.
        /// </summary>
        public virtual string ServerDatabasesFilePath => this.UnversionedServerApplicationPath;

        /// <summary>
        /// Gets the Firebird Internal file path.
        /// </summary>
        public string FirebirdInternalFilePath => Path.Combine(this._dynamicPaths.ApplicationDataPath, "firebird");

        /// <summary>
        /// Gets the path to ServiceControl log folder
        /// </summary>
        public virtual string ServiceControlLogsFolderPathCurrentVersion
            => GetLogsFolderPathForProduct(AxisProductType.ServiceControl);

        /// <summary>
        /// Gets the path to server log folder
        /// </summary>
        public virtual string ServerLogsFolderPathCurrentVersion
            => GetLogsFolderPathForProduct(AxisProductType.Server);

        /// <summary>
        /// Gets the path to client log folder
        /// </summary>
        public virtual string ClientLogsFolderPathCurrentVersion
            => GetLogsFolderPathForProduct(AxisProductType.Client);

        /// <summary>
        /// Gets the path to folder where firmware files are stored
        /// </summary>
        public string FirmwareFilesFolderPath => Path.Combine(this.UnversionedServerApplicationPath, "FirmwareFiles");

        /// <summary>
        /// Gets the installer log file path.
        /// </summary>
        public string InstallationLogFolderPathCurrentVersion => Path.Combine(AxisEnvironment.VersionedInstallationDataPath, "Logs");

        /// <summary>
        /// Gets the path to client application settings folder
        /// </summary>
        public virtual string UserAppSettingsFolderPathCurrentVersion
        {
            get
            {
                var folder = Path.Combine(AxisEnvironment.VersionedProductDataPath, UserSettings);
                // Reading the property creates the folder on disk, so callers can write settings
                // files without checking first.
                PathUtilities.CreateDirectoryIfMissing(new DirectoryInfo(folder));
                return folder;
            }
        }

        /// <summary>
        /// Gets the path to license agreement file.
        /// </summary>
        public string LicenseAgreementFilePath => Path.Combine(this.ApplicationAssemblyDirectory, LicenseAgreementFileName);

        /// <summary>
        /// Gets the path to folder of private prerecorded videos.
        /// </summary>
        public string PrivatePrerecordedVideosDirectory => Path.Combine(this.ApplicationAssemblyDirectory, "pre-recorded videos");
        
        /// <summary>
        /// Gets the file player file name.
        /// </summary>
        public string AxisPlayerFileName => "ExampleVendorFilePlayer.exe";

        /// <summary>
        /// Gets the Application Assembly Directory
        /// </summary>
        public string ApplicationAssemblyDirectory => this._dynamicPaths.ApplicationAssemblyPath;
        
        /// <summary>
        /// Gets the path to the Database Maintainer log folder
        /// </summary>
        public string DatabaseMaintainerLogDirectory => Path.Combine(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Example Vendor"),
            "Example Vendor Database Maintainer");

        /// <summary>
        /// Gets the path to client settings.
        /// </summary>
        public string ClientSettingsFilePathCurrentVersion => Path.Combine(this.ClientSettingsFolderPathCurrentVersion, ClientSettings);

        /// <summary>
        /// Gets the path to hotkey settings.
        /// </summary>
        public string HotkeySettingsFilePath => Path.Combine(this.ClientSettingsFolderPathCurrentVersion, HotkeySettings);

        /// <summary>
        /// Gets the path to client dialog settings.
        /// </summary>
        public string ClientDialogSettingsFilePathCurrentVersion => Path.Combine(this.ClientSettingsFolderPathCurrentVersion, ClientDialogSettings);

        /// <summary>
        /// Gets the path to client settings folder
        /// </summary>
        public virtual string ClientSettingsFolderPathCurrentVersion => AxisEnvironment.GetVersionedDataPathForProduct(AxisProductType.Client);

        /// <summary>
        /// Gets the path to back end plugin folder
        /// </summary>
        public virtual string PluginFolderPath => Path.Combine(this.UnversionedServerApplicationPath, PluginsFolder);

        /// <summary>
        /// Gets the path to back end plugin folder where the installed plugins are in and in their own zip files
        /// </summary>
        public virtual string PluginInstalledFolderPath => Path.Combine(this.PluginFolderPath, "Installed");

        /// <summary>
        /// Gets the path to the folder where device templates are located
        /// </summary>
        public string DeviceTemplateDirectory
        {
            get
            {
                // Release builds read templates from the versioned server install folder. Debug
                // builds read them from beside the running assembly.
                if (!Build.IsDebug)
                {
                    return Path.Combine(this.ServerInstallationPath, @"Example Vendor Camera Station Templates\DeviceTemplates");
                }

                // Debug builds skip ServerInstallationPath, so FileVersion is not involved here.
                return Path.Combine(this.ApplicationAssemblyDirectory, @"BundledTemplates\DeviceTemplates");
            }
        }

        /// <summary>
        /// Gets the path to back end plugin data
        /// </summary>
        public virtual string PluginDataPath
            => Path.Combine(AxisEnvironment.CompanyDataFolderPath, AxisEnvironment.ProductName, PluginsFolder);

        /// <summary>
        /// Gets the server installation path
        /// </summary>
        public string ServerInstallationPath
            => Path.Combine(this.AcsInstallationCorePath, "Server " + this.ProductInformation.FileVersion);

        /// <summary>
        /// Gets the path to the plugin installation folder
        /// </summary>
        public virtual string PluginInstallationPath => Path.Combine(this.AcsInstallationPath, PluginsFolder);

        /// <summary>
        /// Gets the product information.
        /// </summary>
        protected IProductInformation ProductInformation { get; }

        /// <summary>
        /// Gets the ACS Installation Path
        /// </summary>
        protected string AcsInstallationPath => this._dynamicPaths.InstallationPath;

        private string AcsInstallationCorePath => Path.Combine(this.AcsInstallationPath, CoreFolder);

        /// <summary>
        /// Gets the path to user application settings
        /// </summary>
        /// <param name="id">Identifier of setting. Functions as name of settings file.</param>
        /// <returns>
        /// The user application settings path
        /// </returns>
        public string GetUserAppSettingsFilePathCurrentVersion(string id)
        {
            // The id becomes the file name as given, so characters that are invalid in file names
            // make Path.Combine or later file access fail.
            var fileName = StringFormat.CurrentCulture("{0}.xml", id);
            return Path.Combine(this.UserAppSettingsFolderPathCurrentVersion, fileName);
        }

        /// <summary>
        /// Gets the path to the log folder for the specified product.
        /// </summary>
        /// <param name="axisProductType">
        /// The product type.
        /// </param>
        /// <returns>
        /// The log folder for the specified product.
        /// </returns>
        private static string GetLogsFolderPathForProduct(AxisProductType axisProductType)
        {
            // Server, ServiceControl and DatabaseMaintainer log to unversioned data paths, so logs
            // stay in place across upgrades. Client-side products log per version. Any other
            // product type throws.
            switch (axisProductType)
            {
                case AxisProductType.Server:
                case AxisProductType.ServiceControl:
                case AxisProductType.DatabaseMaintainer:
                    return Path.Combine(
                            AxisEnvironment.GetDataPathForProduct(axisProductType),
                            LogsFolder);
                case AxisProductType.Client:
                case AxisProductType.PluginAxisGuard:
                case AxisProductType.AddInEngine:
                    return Path.Combine(
                            AxisEnvironment.GetVersionedDataPathForProduct(axisProductType),
                            LogsFolder);
                default:
                    throw new ArgumentOutOfRangeException(nameof(axisProductType), axisProductType, null);
            }
        }
    }
}
