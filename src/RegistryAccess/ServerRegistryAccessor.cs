namespace AcsConfig.RegistryAccess
{
    using System;

    using AcsConfig.ApplicationSettings;

    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;
    using CA.Core.RegistryAccess;
    using CA.Core.Text.FormattingTools;

    using Microsoft.Win32;

    using WindowsClientApi.Common.RegistryAccess.Acs;

    /// <summary>
    /// Reads and writes server related registry values in Registry Hive "Local Machine"
    /// </summary>
    public class ServerRegistryAccessor : IServerAdminSettings
    {
        /// <summary>
        /// Decides whether GetLocalMachineRoot creates the key with write access or only opens it.
        /// The registryAccessor field does not use this flag.
        /// </summary>
        private readonly bool writable;
        private readonly IRegistryAccessor registryAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerRegistryAccessor"/> class. 
        /// </summary>
        /// <param name="writable">
        /// Determines if the class instance should allow modifying the opened registry values. Opening a key that does not exist will throw an exception.
        /// </param>
        public ServerRegistryAccessor(bool writable = true)
        {
            this.writable = writable;

            // Runs on every construction, before the 64-bit accessor is built, so the helper is
            // set up before any GetLocalMachineRoot call.
            RegistryHelper.Initialize(treeView32BitEnabled: true);
            // This accessor is fixed to the 64-bit view and the ServerRegistryRootPath.
            // GetLocalMachineRoot picks its view from the OS and builds its path from company and
            // product names. The two can point at different keys, so getters may read from one
            // store and setters write to the other.
            this.registryAccessor = new CA.Core.RegistryAccess.RegistryAccessor(
                RegistryHive.LocalMachine,
                RegistryView.Registry64,
                AcsServerRegistryKeys.ServerRegistryRootPath);
        }

        /// <summary>
        /// Gets the daily database jobs hour.
        /// </summary>
        /// <returns>The hour.</returns>
        public int? GetDailyDatabaseJobsHour()
        {
            // Each call opens a fresh key and the using block disposes it at once, so no key
            // handle is kept between calls.
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.DailyDatabaseJobsHour);
            }
        }

        /// <summary>
        /// Gets the daily database jobs minute.
        /// </summary>
        /// <returns>The minute.</returns>
        public int? GetDailyDatabaseJobsMinute()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.DailyDatabaseJobsMinute);
            }
        }

        /// <summary>
        /// Gets the database server type.
        /// </summary>
        /// <returns>The database server type.</returns>
        public int? GetDatabaseServerType()
        {
            // Uses the shared accessor, so nothing has to be disposed here. Null means the value
            // is absent.
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.DatabaseServerType);
        }

        /// <summary>
        /// Gets the maximum size of the database pool.
        /// </summary>
        /// <returns>The the maximum size of the database pool.</returns>
        public int? GetDatabaseMaxPoolSize()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.DatabaseMaxPoolSize);
        }

        /// <summary>
        /// Gets the daily device jobs hour.
        /// </summary>
        /// <returns>The hour.</returns>
        public int? GetDailyDeviceJobsHour()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.DailyDeviceJobsHour);
        }

        /// <summary>
        /// Gets the daily device jobs minute.
        /// </summary>
        /// <returns>The minute.</returns>
        public int? GetDailyDeviceJobsMinute()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.DailyDeviceJobsMinute);
        }

        /// <summary>
        /// Gets the number of transactions for warning.
        /// </summary>
        /// <returns>The number of transactions for warning.</returns>
        public int? GetNumberOfTransactionsForWarning()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.DatabaseTransactionsForWarningKey);
        }

        /// <summary>
        /// Gets the value indicating if reboot is required.
        /// </summary>
        /// <returns>The value indicating if reboot is required.</returns>
        public bool? GetRebootRequired()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetBoolean(AcsServerRegistryKeys.RebootRequiredKey);
            }
        }

        /// <summary>
        /// Gets the value indicating if firewall is configured.
        /// </summary>
        /// <returns>The value indicating if firewall is configured.</returns>
        public bool GetIsFirewallConfigured()
        {
            // A missing value counts as "not configured".
            return this.registryAccessor.GetBoolean(AcsServerRegistryKeys.IsFirewallConfiguredKey) ?? false;
        }

        /// <summary>
        /// Gets the port number.
        /// </summary>
        /// <returns>The port number.</returns>
        public int? GetPortNumberBase()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.PortNumberKey);
            }
        }

        /// <summary>
        /// Gets the reverse proxy port number.
        /// </summary>
        /// <returns>The reverse port number.</returns>
        public int? GetReverseProxyPort()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.ReverseProxyPortKey);
            }
        }

        /// <summary>
        /// Sets the boolean value that indicates that a reboot is required.
        /// </summary>
        /// <param name="value">The boolean value which indicates if a restart is required.</param>
        public void SetRebootRequired(bool value)
        {
            // When the instance is writable, opening the root creates the key path if it is
            // missing, so a first write on a clean machine still succeeds.
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.RebootRequiredKey, value);
            }
        }

        /// <summary>
        /// Updates the base port setting in the Windows Registry
        /// </summary>
        /// <param name="port">The new port number. Must be in the range 1024-65535.</param>
        public void SetPortNumberBase(int port)
        {
            // The range in the summary is not checked here, so any int is written as is and
            // callers must validate it.
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.PortNumberKey, port);
            }
        }

        /// <summary>
        /// Updates the reverse proxy port setting in the Windows Registry
        /// </summary>
        /// <param name="port">The base port number. Must be in the range 1024-65535.</param>
        public void SetReverseProxyPort(int port)
        {
            // Like SetPortNumberBase, this writes the value without checking the range.
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ReverseProxyPortKey, port);
            }
        }

        /// <summary>
        /// Gets the ACS server friendly name.
        /// </summary>
        /// <returns>The ACS server friendly name.</returns>
        public string GetServerFriendlyName()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.ServerFriendlyNameKey);
            }
        }

        /// <summary>
        /// Sets the name of the ACS server friendly.
        /// </summary>
        /// <param name="serverFriendlyName">The ACS server friendly name.</param>
        public void SetServerFriendlyName(string serverFriendlyName)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ServerFriendlyNameKey, serverFriendlyName);
            }
        }

        /// <summary>
        /// Gets the reader quota's max array length
        /// </summary>
        /// <returns>A nullable integer, null if the registry key is missing</returns>
        public int? GetReaderQuotasMaxArrayLength()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.ReaderRQuotasMaxArrayLengthKey);
            }
        }

        /// <summary>
        /// Sets the reader quota's max array length
        /// </summary>
        /// <param name="readerQuotasMaxArrayLength">The new reader quota's max array length</param>
        public void SetReaderQuotasMaxArrayLength(int readerQuotasMaxArrayLength)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ReaderRQuotasMaxArrayLengthKey, readerQuotasMaxArrayLength);
            }
        }

        /// <summary>
        /// Gets the reader quota's max depth
        /// </summary>
        /// <returns>A nullable integer, null if the registry key is missing</returns>
        public int? GetReaderQuotasMaxDepth()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.ReaderQuotasMaxDepthKey);
            }
        }

        /// <summary>
        /// Sets the reader quota's max depth
        /// </summary>
        /// <param name="readerQuotasMaxDepth">The new reader quota's max depth</param>
        public void SetReaderQuotasMaxDepth(int readerQuotasMaxDepth)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ReaderQuotasMaxDepthKey, readerQuotasMaxDepth);
            }
        }

        /// <summary>
        /// Gets the serializer max items in object graph
        /// </summary>
        /// <returns>A nullable integer, null if the registry key is missing</returns>
        public int? GetSerializerMaxItemsInObjectGraph()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.SerializerMaxItemsInObjectGraphKey);
            }
        }

        /// <summary>
        /// Sets the serializer maximum item count in object graph
        /// </summary>
        /// <param name="serializerMaxItemsInObjectGraph">The new serializer maximum item count</param>
        public void SetSerializerMaxItemsInObjectGraph(int serializerMaxItemsInObjectGraph)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.SerializerMaxItemsInObjectGraphKey, serializerMaxItemsInObjectGraph);
            }
        }

        /// <summary>
        /// Gets the proxy type
        /// </summary>
        /// <returns>The proxy type</returns>
        public int? GetProxyType()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.ProxyTypeKey);
            }
        }

        /// <summary>
        /// Sets the proxy type
        /// </summary>
        /// <param name="proxyType">Proxy type</param>
        public void SetProxyType(int proxyType)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ProxyTypeKey, proxyType);
            }
        }

        /// <summary>
        /// Gets the proxy hostname
        /// </summary>
        /// <returns>The proxy hostname</returns>
        public string GetProxyHost()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.ProxyHostKey);
            }
        }

        /// <summary>
        /// Sets the proxy hostname
        /// </summary>
        /// <param name="proxyHost">The proxy hostname</param>
        public void SetProxyHost(string proxyHost)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ProxyHostKey, proxyHost);
            }
        }

        /// <summary>
        /// Gets the proxy port
        /// </summary>
        /// <returns>The proxy port number</returns>
        public int? GetProxyPort()
        {
            // A stored 0 is treated the same as a missing value, so callers only ever get null or
            // a non-zero port. Example: registry 0 -> null, registry 8080 -> 8080.
            int? proxyPort = null;
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                int? proxyPortInRegistry = registryWin32Access.GetInteger(AcsServerRegistryKeys.ProxyPortKey);
                // Only a value that is present and non-zero becomes the result. Otherwise the
                // initial null stays.
                if (proxyPortInRegistry != null)
                {
                    proxyPort = proxyPortInRegistry.Value != 0 ? proxyPortInRegistry : null;
                }

                return proxyPort;
            }
        }

        /// <summary>
        /// Sets the proxy port number
        /// </summary>
        /// <param name="proxyPort">The proxy port number</param>
        public void SetProxyPort(int proxyPort)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                // Writing 0 here makes GetProxyPort return null afterwards, which works as a way
                // to clear the port.
                registryWin32Access.Set(AcsServerRegistryKeys.ProxyPortKey, proxyPort);
            }
        }

        /// <summary>
        /// Gets the proxy exceptions
        /// </summary>
        /// <returns>The proxy exceptions</returns>
        public string GetProxyExceptions()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.ProxyExceptionKey);
            }
        }

        /// <summary>
        /// Sets the proxy exceptions
        /// </summary>
        /// <param name="proxyExceptions">The proxy exceptions</param>
        public void SetProxyExceptions(string proxyExceptions)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ProxyExceptionKey, proxyExceptions);
            }
        }

        /// <summary>
        /// Gets the proxy bypass locals
        /// </summary>
        /// <returns>Bool value</returns>
        public bool? GetProxyBypassLocals()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetBoolean(AcsServerRegistryKeys.ProxyBypassLocalsKey);
            }
        }

        /// <summary>
        /// Sets the proxy bypass locals
        /// </summary>
        /// <param name="proxyBypassLocals">Bool value which is true if server bypasses local addresses</param>
        public void SetProxyBypassLocals(bool proxyBypassLocals)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.ProxyBypassLocalsKey, proxyBypassLocals);
            }
        }

        /// <summary>
        /// Set If AIV tests are Ongoing
        /// </summary>
        /// <param name="isAivTestOngoing">True if AIV tests is executing.</param>
        public void SetIsAivTestOngoing(bool isAivTestOngoing)
        {
            // This is written through the 64-bit root-path accessor, not through
            // GetLocalMachineRoot, so it is not bound by the writable flag.
            this.registryAccessor.Set(AcsServerRegistryKeys.AivTestOngoing, isAivTestOngoing);
        }

        /// <summary>
        /// Gets If AIV tests are Ongoing
        /// </summary>
        /// <returns> True if AIV tests are executing. </returns>
        public bool IsAivTestOngoing()
        {
            // A missing value reads as "no test ongoing".
            return this.registryAccessor.GetBoolean(AcsServerRegistryKeys.AivTestOngoing) ?? false;
        }

        /// <summary>
        /// Gets the backup count (the number of backups that will be kept in the backup directory)
        /// </summary>
        public int? GetBackupCount()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.BackupCountKey);
            }
        }

        /// <summary>
        /// Sets the backup count (the number of backups that will be kept in the backup directory)
        /// </summary>
        public void SetBackupCount(int backupCount)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.BackupCountKey, backupCount);
            }
        }

        /// <summary>
        /// Gets the backup directory of the server backup tool
        /// </summary>
        public string GetBackupDirectory()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.BackupDirKey);
            }
        }

        /// <summary>
        /// Sets the default backup directory of the server backup tool
        /// </summary>
        public void SetBackupDirectory(string backupDirectory)
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                registryWin32Access.Set(AcsServerRegistryKeys.BackupDirKey, backupDirectory);
            }
        }

        /// <summary>
        /// Gets the number of parallel upgrade jobs.
        /// </summary>
        /// <returns>The number of parallel upgrade jobs.</returns>
        public int? GetNumberOfParallelUpgradeJobs()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.NumberOfParallelUpgradeJobsKey);
            }
        }

        /// <summary>
        /// Gets the RMR (Recorded Media Retrieval) root URL.
        /// </summary>
        /// <returns>The RMR root URL.</returns>
        public string GetRmrRoot()
        {
            return this.registryAccessor.GetString(AcsServerRegistryKeys.RmrRootKey);
        }

        /// <summary>
        /// Gets the region in which backend-systems operate
        /// Used when connecting to AccWs
        /// </summary>
        /// <returns>The default region ACS is running in</returns>
        public string GetAccwsRegion()
        {
            return this.registryAccessor.GetString(AcsServerRegistryKeys.AccwsRegionKey);
        }

        /// <summary>
        /// Gets the license portal root URL.
        /// </summary>
        /// <returns>The license portal root URL.</returns>
        public string GetLicensePortalUrlRoot()
        {
            return this.registryAccessor.GetString(AcsServerRegistryKeys.LicensePortalRootKey);
        }

        /// <summary>
        /// Gets the public user URL for the license portal.
        /// </summary>
        /// <returns>The public user URL for the license portal.</returns>
        public string GetLicensePortalPublicUrl()
        {
            return this.registryAccessor.GetString(AcsServerRegistryKeys.LicensePortalPublicKey);
        }

        /// <summary>
        /// Gets the site designer URL
        /// </summary>
        /// <returns>The site designer URL</returns>
        public string GetSiteDesignerUrl()
        {
            return this.registryAccessor.GetString(AcsServerRegistryKeys.SiteDesignerKey);
        }

        /// <summary>
        /// Gets mocked model name to be used when model check for devices is done
        /// </summary>
        /// <returns>Mocked model name</returns>
        public string GetMockedNvrModel()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.MockedNvrModelName);
            }
        }
        
        /// <summary>
        /// Gets the path to drive to store recordings to, to be used when creating a recording configuration for a site
        /// </summary>
        /// <returns>Path to drive where new recordings should be stored</returns>
        public string GetDefaultRecordingStorageDrive()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetString(AcsServerRegistryKeys.DefaultRecordingStorageDriveKey);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the Service Control shall add a developer license to the License Manager
        /// </summary>
        /// <returns>Whether or not the SC should add a developer license</returns>
        public bool? GetAddDeveloperLicense()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetBoolean(AcsServerRegistryKeys.AddDeveloperLicenseKey);
            }
        }

        /// <summary>
        /// Gets the added license channels from the registry.
        /// </summary>
        /// <returns>
        /// The number of developer license channels to add.
        /// </returns>
        public int? GetDeveloperLicenseChannels()
        {
            using (var registryWin32Access = this.GetLocalMachineRoot())
            {
                return registryWin32Access.GetInteger(AcsServerRegistryKeys.DeveloperLicenseChannelsKey);
            }
        }

        /// <summary>
        /// Gets the port number to be used by Bonjour service.
        /// </summary>
        /// <returns>
        /// The Bonjour service's port
        /// </returns>
        public int? GetBonjourPort()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.BonjourPortKey);
        }

        /// <summary>
        /// Gets the value indicating if unsupported third party devices are allowed.
        /// </summary>
        /// <returns>True if allowed, else false</returns>
        public bool? GetAllowUnsupportedThirdPartyDevices()
        {
            return this.registryAccessor.GetBoolean(AcsServerRegistryKeys.AllowUnsupportedThirdPartyDevicesKey);
        }

        /// <summary>
        /// Gets the recheck interval for devices currently having the statuses DoesntSupportACAP or SetPasswordFailed.
        /// </summary>
        /// <returns>
        /// The recheck interval.
        /// </returns>
        public TimeSpan? GetErrorStatusRecheckInterval()
        {
            return this.GetTimeSpanFromSeconds(AcsServerRegistryKeys.ErrorStatusRecheckIntervalKey);
        }

        /// <summary>
        /// Gets the recheck interval for http devices currently having the status HttpError.
        /// </summary>
        /// <returns>
        /// The recheck interval.
        /// </returns>
        public TimeSpan? GetHttpStatusRecheckInterval()
        {
            return this.GetTimeSpanFromSeconds(AcsServerRegistryKeys.HttpStatusRecheckIntervalKey);
        }

        /// <summary>
        /// Gets the interval for when ACS UDP proxy request new multicast IP to use.
        /// </summary>
        /// <returns>
        /// The request interval.
        /// </returns>
        public TimeSpan? GetMulticastRequestInterval()
        {
            return this.GetTimeSpanFromSeconds(AcsServerRegistryKeys.MulticastRequestIntervalKey);
        }

        /// <summary>
        /// Gets if we should use snapshot cache or not.
        /// </summary>
        /// <returns>
        /// The UsesSnapshotCache value
        /// </returns>
        public bool GetUseSnapshotCache()
        {
            var usesSnapshotCache = this.registryAccessor.GetBoolean(AcsServerRegistryKeys.UseSnapshotCacheKey);
            // A missing value counts as true, so the snapshot cache is on unless the value is
            // explicitly set to false.
            return usesSnapshotCache == null || usesSnapshotCache.Value;
        }

        /// <summary>
        /// Gets a value indicating whether to allow parallel plugin installations and how many (if any) parallel threads to use.
        /// </summary>
        /// <returns>
        /// Null = do not allow parallel threads
        /// >0 = number of parallel threads
        /// </returns>
        public int? GetParallelPluginInstallations()
        {
            return this.registryAccessor.GetInteger(AcsServerRegistryKeys.ParallelPluginInstallations);
        }

        /// <summary>
        /// Reads a whole number of seconds and converts it. Null passes through as null. Example:
        /// 90 -&gt; 00:01:30. Negative values give negative spans.
        /// </summary>
        private TimeSpan? GetTimeSpanFromSeconds(string valueAddress)
        {
            var seconds = this.registryAccessor.GetInteger(valueAddress);

            if (seconds == null)
            {
                return null;
            }

            return TimeSpan.FromSeconds(seconds.Value);
        }

        private OldRegistryAccessor GetLocalMachineRoot()
        {
            RegistryKey rootKey;
            // Writable instances create any missing key. Read-only ones only open it, which the
            // constructor doc says throws if the key does not exist.
            if (this.writable)
            {
                rootKey =
                    RegistryHelper.CreateRegistryKey(RegistryHive.LocalMachine, DetermineRegistryView(), AcsServerRegistryKeys.GetLocalMachineRegistryPathSegments(AxisEnvironment.CompanyName, AxisEnvironment.ProductName));
            }
            else
            {
                rootKey =
                    RegistryHelper.OpenRegistryKey(RegistryHive.LocalMachine, DetermineRegistryView(), AcsServerRegistryKeys.GetLocalMachineRegistryPathSegments(AxisEnvironment.CompanyName, AxisEnvironment.ProductName));
            }

            // The caller owns the returned accessor and must dispose it. Every caller does this in
            // a using block.
            return new OldRegistryAccessor(rootKey);
        }

        private static RegistryView DetermineRegistryView()
        {
            // On a 32-bit OS only the 32-bit view exists, so the view follows the OS bitness and
            // not the process bitness.
            return Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
        }
    }
}
