/*
 * Supplies fixed server defaults through both IServerDefaultValues and IDiscoveryDefaultValues.
 * The constructor sets every value once, and the get-only properties return them. File and folder
 * paths come from the ILocations passed in. The database password comes from the environment at
 * construction, so a later change to that variable is not seen by an existing instance.
 */
namespace AcsConfig.ApplicationSettings
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using CA.Core.ApplicationSettings;

    public class AcsServerDefaultValues : IServerDefaultValues, IDiscoveryDefaultValues
    {
        /// <summary>
        /// locations must not be null, since its path properties are read straight away. The object
        /// is read only here and not kept.
        /// </summary>
        public AcsServerDefaultValues(ILocations locations)
        {
            this.DefaultReverseProxyPort = 443;
            this.DefaultFriendlyName = Environment.MachineName;
            this.DefaultProxyExceptions = string.Empty;
            this.DefaultProxyHost = string.Empty;
            this.DefaultProxyPort = 80;
            this.DefaultProxyType = 2;
            this.DefaultRemotingBasePort = 55752;
            this.DefaultRemotingTcpPortOffset = 2;
            this.DefaultWebServicePort = 50333;
            this.RemotingReaderQuotasMaxArrayLength = 1048576;
            this.RemotingReaderQuotasMaxDepth = 200;
            this.RemotingSerializerMaxItemsInObjectGraph = 1048576;
            // The default of 14 lies inside the MinBackupCount..MaxBackupCount range of 1 to 30,
            // but nothing here enforces that range.
            this.DefaultBackupCount = 14;
            this.MaxBackupCount = 30;
            this.MinBackupCount = 1;
            this.FirmwareUpgradeBatchSize = 40;
            // A new list is built for each instance, so changes made through one instance's list
            // do not reach another instance.
            this.ObsoleteDeviceModelNames = new List<string>
            {
                "AXIS 205",
                "AXIS 230",
                "AXIS 250S",
                "AXIS 262",
                "AXIS 292",
                "AXIS P7701",
            };
            this.IsSeparatingCameraAndAuxDeviceStatusLogs = true;
            // The backup folder sits under the unversioned application path, while the three
            // database files below sit under ServerDatabasesFilePath.
            this.DefaultDatabaseBackupDir = Path.Combine(locations.UnversionedServerApplicationPath, "backup");
            // The main, log and recording databases share one directory and differ only by file
            // name.
            this.DefaultMainDatabasePath = Path.Combine(locations.ServerDatabasesFilePath, "ACS.FDB");
            this.DefaultLogDatabasePath = Path.Combine(locations.ServerDatabasesFilePath, "ACS_LOGS.FDB");
            this.DefaultRecordingDatabasePath = Path.Combine(locations.ServerDatabasesFilePath, "ACS_RECORDINGS.FDB");
            this.PublicPrerecordedVideosDirectory = Path.Combine(locations.UnversionedServerApplicationPath, "PrerecordedVideos");
            this.DatabaseUserName = "SYSDBA";
            // The database engine's built-in default password; an installation that has changed it
            // sets the new one in the ACS_DATABASE_PASSWORD environment variable.
            this.DatabasePassword = Environment.GetEnvironmentVariable("ACS_DATABASE_PASSWORD") ?? "masterkey";
            this.DatabaseServerType = 1;
            this.DatabaseMaxPoolSize = 200;
            // Database jobs default to 00:15 and device jobs to 01:15, one hour apart.
            this.DefaultDailyDatabaseJobsHour = 0;
            this.DefaultDailyDatabaseJobsMinute = 15;
            this.DefaultDailyDeviceJobsHour = 1;
            this.DefaultDailyDeviceJobsMinute = 15;
            // 5353 is the standard multicast DNS port that Bonjour discovery uses.
            this.DefaultBonjourPort = 5353;
            this.DefaultUseBonjourDiscovery = true;
            this.DefaultUseWebServicesDiscovery = true;
            this.DefaultDiscoverAxisOnvifCameras = false;
            // The intervals below are 30 seconds, 600 seconds (10 minutes) and 55 seconds.
            this.ErrorStatusRecheckInterval = TimeSpan.FromSeconds(30);
            this.HttpStatusRecheckInterval = TimeSpan.FromSeconds(600);
            this.MulticastRequestInterval = TimeSpan.FromSeconds(55);
            this.UseMpeg4ForOnvifDevices = false;
            // The value follows the UPnP search target form urn:domain:service:type:version, with
            // version 1.
            this.SsdpServerSearchTarget = "urn:axis-com:service:AcsServerDiscovery:1";
            this.DefaultReportPrefix = "AcsSystemReport";
        }

        /// <summary>
        /// This property is never set in the constructor, so it reads as false. The same holds for
        /// DefaultProxyBypass, DefaultUseMetadataExchange, DefaultUseSsl and DefaultUseWebServices.
        /// </summary>
        public bool DefaultTelemetry { get; }

        public int DefaultReverseProxyPort { get; }

        public string DefaultFriendlyName { get; }

        public bool DefaultProxyBypass { get; }

        public string DefaultProxyExceptions { get; }

        public string DefaultProxyHost { get; }

        public int DefaultProxyPort { get; }

        public int DefaultProxyType { get; }

        public int DefaultRemotingBasePort { get; }

        public int DefaultRemotingTcpPortOffset { get; }

        public bool DefaultUseMetadataExchange { get; }

        public bool DefaultUseSsl { get; }

        public bool DefaultUseWebServices { get; }

        public int DefaultWebServicePort { get; }

        public int RemotingReaderQuotasMaxArrayLength { get; }

        public int RemotingReaderQuotasMaxDepth { get; }

        public int RemotingSerializerMaxItemsInObjectGraph { get; }

        public int DefaultBackupCount { get; }

        public string DefaultDatabaseBackupDir { get; }

        public int DefaultDailyDatabaseJobsHour { get; }

        public int DefaultDailyDatabaseJobsMinute { get; }

        public int MaxBackupCount { get; }

        public int MinBackupCount { get; }

        public string DefaultMainDatabasePath { get; }

        public string DefaultLogDatabasePath { get; }

        public string DefaultRecordingDatabasePath { get; }

        public string DatabaseUserName { get; }

        /// <summary>
        /// This is either the ACS_DATABASE_PASSWORD value read at construction or the built-in
        /// fallback.
        /// </summary>
        public string DatabasePassword { get; }

        public int DatabaseServerType { get; }

        public int DatabaseMaxPoolSize { get; }

        public int DefaultBonjourPort { get; }

        public bool DefaultUseBonjourDiscovery { get; }

        public bool DefaultUseWebServicesDiscovery { get; }

        public bool DefaultDiscoverAxisOnvifCameras { get; }

        public string SsdpServerSearchTarget { get; }

        public string PublicPrerecordedVideosDirectory { get; }

        public int FirmwareUpgradeBatchSize { get; }

        /// <summary>
        /// Each read returns the same list instance, so a caller that adds or removes names changes
        /// what every other user of this instance sees.
        /// </summary>
        public IList<string> ObsoleteDeviceModelNames { get; }

        public int DefaultDailyDeviceJobsHour { get; }

        public int DefaultDailyDeviceJobsMinute { get; }

        public bool IsSeparatingCameraAndAuxDeviceStatusLogs { get; }

        public TimeSpan ErrorStatusRecheckInterval { get; }

        public TimeSpan HttpStatusRecheckInterval { get; }

        public TimeSpan MulticastRequestInterval { get; }

        public bool UseMpeg4ForOnvifDevices { get; }

        public string DefaultReportPrefix { get; }
    }
}
