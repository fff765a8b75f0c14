// Stand-in for the CA.Core library: only the types and members that AcsConfig and its example call.
namespace CA.Core
{
    public enum AxisProductType
    {
        Unknown,
        Server,
        ServiceControl,
        DatabaseMaintainer,
        Client,
        PluginAxisGuard,
        AddInEngine,
    }

    public enum AxisProduct
    {
        ServerApplication,
    }
}

namespace CA.Core.ApplicationSettings
{
    public interface ILocations
    {
        string UnversionedServerApplicationPath { get; }

        string ServerDatabasesFilePath { get; }

        string ServerLogsFolderPathCurrentVersion { get; }

        string ClientSettingsFilePathCurrentVersion { get; }

        string PluginFolderPath { get; }

        string DeviceTemplateDirectory { get; }

        string GetUserAppSettingsFilePathCurrentVersion(string id);
    }

    public interface IProductInformation
    {
        string CompanyName { get; }

        string ProductName { get; }

        string FileVersion { get; }
    }

    public interface IServerDefaultValues
    {
    }

    public interface IDiscoveryDefaultValues
    {
    }

    public interface IServerStatusEventConfig
    {
    }

    public interface IWcfSettings
    {
    }

    public interface IServerAdminSettings
    {
    }

    public interface IClientProxySettings
    {
    }

    public interface IRmrSettings
    {
    }

    public interface ILanguageRegistryAccessor
    {
    }
}

namespace CA.Core.Environments
{
    using System;
    using System.IO;

    /// <summary>
    /// The names and version of the running product, set by the host when it starts, and the data
    /// folders built on them under CommonApplicationData.
    /// </summary>
    public static class AxisEnvironment
    {
        public static string CompanyName { get; set; }

        public static string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the version that the versioned paths carry.
        /// </summary>
        public static string Version { get; set; }

        public static string CompanyDataFolderPath
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName);

        public static string VersionedProductDataPath => Path.Combine(CompanyDataFolderPath, ProductName, Version);

        public static string VersionedInstallationDataPath => Path.Combine(CompanyDataFolderPath, ProductName + " Installer", Version);

        public static string GetDataPathForProduct(AxisProductType productType)
            => Path.Combine(CompanyDataFolderPath, ProductName + " " + productType);

        public static string GetVersionedDataPathForProduct(AxisProductType productType)
            => Path.Combine(GetDataPathForProduct(productType), Version);
    }
}

namespace CA.Core.IO
{
    using System.IO;

    public static class PathUtilities
    {
        public static void CreateDirectoryIfMissing(DirectoryInfo directory)
        {
            if (!directory.Exists)
            {
                directory.Create();
            }
        }
    }
}

namespace CA.Core.Text.FormattingTools
{
    using System.Globalization;

    public static class StringFormat
    {
        public static string InvariantCulture(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        public static string CurrentCulture(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}

namespace CA.Core.FeatureToggling
{
    /// <summary>
    /// Features under development, each off unless the host turns it on.
    /// </summary>
    public static class DevelopmentFeatures
    {
        public static bool ACSPUI { get; set; }
    }
}

namespace CA.Core.RegistryUpgrade
{
    public interface IRegistryVersionNumbers
    {
    }
}

namespace CA.Core.RegistryUpgrade.Scripts
{
    public interface IServerRegistryUpgradeScript
    {
        int FromVersion { get; }

        int ToVersion { get; }

        void Upgrade();
    }

    public interface IClientCurrentUserRegistryUpgradeScript
    {
        int FromVersion { get; }

        int ToVersion { get; }

        void Upgrade();
    }

    public interface IClientLocalMachineRegistryUpgradeScript
    {
        int FromVersion { get; }

        int ToVersion { get; }

        void Upgrade();
    }
}
