// Stand-in for the WindowsClientApi library: the registry value names and key paths that AcsConfig uses.
namespace WindowsClientApi.Common.RegistryAccess.Acs
{
    using System.Collections.Generic;

    using CA.Core.Environments;

    /// <summary>
    /// Names of the server's values under SOFTWARE\company\product Server in LocalMachine.
    /// </summary>
    public static class AcsServerRegistryKeys
    {
        public const string AccwsRegionKey = "AccwsRegion";
        public const string AddDeveloperLicenseKey = "AddDeveloperLicense";
        public const string AivTestOngoing = "AivTestOngoing";
        public const string AllowUnsupportedThirdPartyDevicesKey = "AllowUnsupportedThirdPartyDevices";
        public const string BackupCountKey = "BackupCount";
        public const string BackupDirKey = "BackupDir";
        public const string BonjourPortKey = "BonjourPort";
        public const string DailyDatabaseJobsHour = "DailyDatabaseJobsHour";
        public const string DailyDatabaseJobsMinute = "DailyDatabaseJobsMinute";
        public const string DailyDeviceJobsHour = "DailyDeviceJobsHour";
        public const string DailyDeviceJobsMinute = "DailyDeviceJobsMinute";
        public const string DatabaseMaxPoolSize = "DatabaseMaxPoolSize";
        public const string DatabaseServerType = "DatabaseServerType";
        public const string DatabaseTransactionsForWarningKey = "DatabaseTransactionsForWarning";
        public const string DefaultRecordingStorageDriveKey = "DefaultRecordingStorageDrive";
        public const string DeveloperLicenseChannelsKey = "DeveloperLicenseChannels";
        public const string ErrorStatusRecheckIntervalKey = "ErrorStatusRecheckInterval";
        public const string HttpStatusRecheckIntervalKey = "HttpStatusRecheckInterval";
        public const string IsFirewallConfiguredKey = "IsFirewallConfigured";
        public const string LicensePortalPublicKey = "LicensePortalPublic";
        public const string LicensePortalRootKey = "LicensePortalRoot";
        public const string MockedNvrModelName = "MockedNvrModelName";
        public const string MulticastRequestIntervalKey = "MulticastRequestInterval";
        public const string NumberOfParallelUpgradeJobsKey = "NumberOfParallelUpgradeJobs";
        public const string ParallelPluginInstallations = "ParallelPluginInstallations";
        public const string PortNumberKey = "PortNumber";
        public const string ProtectedExternalApiKey = "ProtectedExternalApiKey";
        public const string ProxyBypassLocalsKey = "ProxyBypassLocals";
        public const string ProxyExceptionKey = "ProxyExceptions";
        public const string ProxyHostKey = "ProxyHost";
        public const string ProxyPortKey = "ProxyPort";
        public const string ProxyTypeKey = "ProxyType";
        public const string ReaderQuotasMaxDepthKey = "ReaderQuotasMaxDepth";
        public const string ReaderRQuotasMaxArrayLengthKey = "ReaderQuotasMaxArrayLength";
        public const string RebootRequiredKey = "RebootRequired";
        public const string ReverseProxyPortKey = "ReverseProxyPort";
        public const string RmrRootKey = "RmrRoot";
        public const string SerializerMaxItemsInObjectGraphKey = "SerializerMaxItemsInObjectGraph";
        public const string ServerFriendlyNameKey = "ServerFriendlyName";
        public const string ServerLanguageKey = "ServerLanguage";
        public const string SiteDesignerKey = "SiteDesigner";
        public const string UseSnapshotCacheKey = "UseSnapshotCache";

        /// <summary>
        /// Gets the path that <see cref="GetLocalMachineRegistryPathSegments"/> makes for the names of <see cref="AxisEnvironment"/>.
        /// </summary>
        public static string ServerRegistryRootPath
            => string.Join("\\", GetLocalMachineRegistryPathSegments(AxisEnvironment.CompanyName, AxisEnvironment.ProductName));

        public static IList<string> GetLocalMachineRegistryPathSegments(string companyName, string productName)
        {
            return new[] { "SOFTWARE", companyName, productName + " Server" };
        }
    }

    /// <summary>
    /// Names of the client's values under SOFTWARE\company\product.
    /// </summary>
    public static class AcsClientRegistryKeys
    {
        public const string LanguageKey = "Language";
        public const string ProxyAddressKey = "ProxyAddress";
        public const string ProxyBypassLocalsKey = "ProxyBypassLocals";
        public const string ProxyExceptionKey = "ProxyExceptions";
        public const string ProxyPortKey = "ProxyPort";
        public const string ProxyTypeKey = "ProxyType";
        public const string RmrRootKey = "RmrRoot";
        public const string SraEnableLocalKey = "SraEnableLocal";

        public static IList<string> GetLocalMachineRegistryPathSegments(string companyName, string productName)
        {
            return new[] { "SOFTWARE", companyName, productName };
        }
    }
}
