/*
 * Runs each part of the library once, as a host would, and prints the results. The host's names
 * and version are set first, since the locations and data folders depend on them. The locations
 * then feed the server defaults, which fill in for settings that the registry accessors read back
 * as null. Finally the server upgrade scripts run in version order, both client scripts follow,
 * and the upgraded server store is read back.
 */
namespace Example
{
    using System;
    using System.Linq;

    using AcsConfig;
    using AcsConfig.ApplicationSettings;
    using AcsConfig.RegistryAccess;
    using AcsConfig.RegistryUpgrade;
    using AcsConfig.RegistryUpgrade.ClientCurrentUser;
    using AcsConfig.RegistryUpgrade.ClientLocalMachine;
    using AcsConfig.RegistryUpgrade.Server;

    using CA.Core;
    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;
    using CA.Core.RegistryAccess;
    using CA.Core.RegistryUpgrade.Scripts;

    using WindowsClientApi.Common.RegistryAccess.Acs;

    /// <summary>
    /// Does the host's part, then calls each part of the library and prints what it returns.
    /// Arguments, all optional: server friendly name, base port, preferred language.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The host sets the names and version that the data folders carry when it starts.
            var productInformation = new AcsProductInformation(AxisProductType.Server);
            AxisEnvironment.CompanyName = "NorroVo";
            AxisEnvironment.ProductName = "PribeVo";
            // The version comes from the product information, so the folders carry its formatted
            // file version.
            AxisEnvironment.Version = productInformation.FileVersion;
            Console.WriteLine("Product: {0} / {1} ({2}), file version {3}, product version {4}, {5}, type {6}", productInformation.CompanyName, productInformation.ProductName, productInformation.ProductFullName, productInformation.FileVersion, productInformation.ProductVersion, productInformation.Copyright, productInformation.AxisProductType);

            // A debug build gets the sandbox under the repository, and a release build gets the
            // installed layout.
            ILocations locations = AcsLocationsSelector.GetAcsLocationsType(productInformation, Build.IsDebug);
            Console.WriteLine("Locations: " + locations.GetType().Name);
            Console.WriteLine("  server data:      " + locations.UnversionedServerApplicationPath);
            Console.WriteLine("  server logs:      " + locations.ServerLogsFolderPathCurrentVersion);
            Console.WriteLine("  client settings:  " + locations.ClientSettingsFilePathCurrentVersion);
            Console.WriteLine("  plugins:          " + locations.PluginFolderPath);
            Console.WriteLine("  device templates: " + locations.DeviceTemplateDirectory);
            // The file is the key plus .xml, in the user settings folder of the current version.
            Console.WriteLine("  user settings:    " + locations.GetUserAppSettingsFilePathCurrentVersion("Example"));

            // The defaults take their database paths from these locations.
            var defaults = new AcsServerDefaultValues(locations);
            Console.WriteLine("Databases: {0}, {1}, {2}; base port {3}", defaults.DefaultMainDatabasePath, defaults.DefaultLogDatabasePath, defaults.DefaultRecordingDatabasePath, defaults.DefaultRemotingBasePort);

            var server = new ServerRegistryAccessor();
            if (args.Length > 0)
            {
                server.SetServerFriendlyName(args[0]);
            }

            if (args.Length > 1)
            {
                // int.Parse throws FormatException when the second argument is not a number.
                server.SetPortNumberBase(int.Parse(args[1]));
            }

            // Each getter gives null when nothing is stored, and GetProxyPort also gives null when
            // 0 is stored, so ?? prints the default in those cases.
            Console.WriteLine("Server: friendly name {0}, base port {1}, proxy port {2}, backups {3}", server.GetServerFriendlyName() ?? defaults.DefaultFriendlyName, server.GetPortNumberBase() ?? defaults.DefaultRemotingBasePort, server.GetProxyPort() ?? defaults.DefaultProxyPort, server.GetBackupCount() ?? defaults.DefaultBackupCount);

            var client = new ClientRegistryAccessor();
            // Written to the current user's client key on every run.
            client.SetProxyAddress("proxy.example.test");
            client.SetProxyPort(3128);
            var language = new LanguageRegistryAccessor();
            if (args.Length > 2)
            {
                language.SetPreferredLanguage(args[2]);
            }

            // The preferred language prints as empty when no third argument was ever given.
            Console.WriteLine("Client: proxy {0}:{1}, preferred language {2}", client.GetProxyAddress(), client.GetProxyPort(), language.GetPreferredLanguage());

            // As the product's upgrader: each store from version 1 up to its current version.
            var factory = new RegistryAccessorFactory();
            var paths = new AcsKnownRegistryPaths();
            var versions = new RegistryVersionNumbers();
            // Listed newest first; the loop below sets the order in which they run.
            var serverScripts = new IServerRegistryUpgradeScript[]
            {
                new ServerVersion8To9(factory, paths),
                new ServerVersion7To8(factory, paths),
                new ServerVersion6To7(factory, paths),
                new ServerVersion5To6(factory, paths),
                new ServerVersion4To5(factory, paths),
                new ServerVersion1To4(),
            };
            // Scripts above the current server version are left out, and sorting by FromVersion
            // runs 1To4 first and 8To9 last, so each step starts from the store that the previous
            // step wrote.
            foreach (var script in serverScripts.Where(s => s.ToVersion <= versions.ServerVersion).OrderBy(s => s.FromVersion))
            {
                // Every start runs the whole chain again; the tests show that ServerVersion4To5
                // copes with a second run.
                script.Upgrade();
                Console.WriteLine("Server registry upgraded from {0} to {1}", script.FromVersion, script.ToVersion);
            }

            IClientCurrentUserRegistryUpgradeScript currentUserScript = new ClientCurrentUserVersion1To2(factory);
            // Moves values from the old client key and deletes that key once it is empty.
            currentUserScript.Upgrade();
            Console.WriteLine("Client current user registry upgraded from {0} to {1}", currentUserScript.FromVersion, currentUserScript.ToVersion);
            IClientLocalMachineRegistryUpgradeScript localMachineScript = new ClientLocalMachineVersion1To3();
            localMachineScript.Upgrade();
            Console.WriteLine("Client local machine registry upgraded from {0} to {1}", localMachineScript.FromVersion, localMachineScript.ToVersion);

            IRegistryAccessor serverStore = factory.CreateLocal(paths.ServerBasePath);
            // ServerVersion8To9 has just written this value as protected bytes. The as cast gives
            // null for any other kind of value, and ?. then prints nothing.
            var apiKey = serverStore.GetAllSubValues()[AcsServerRegistryKeys.ProtectedExternalApiKey] as byte[];
            Console.WriteLine("Upgraded server store: reboot required {0}, API key stored protected in {1} bytes", serverStore.GetBoolean(AcsServerRegistryKeys.RebootRequiredKey), apiKey?.Length);
        }
    }
}
