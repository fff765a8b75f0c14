/*
 * Seeds the registry stores with values in older layouts, runs the upgrade scripts, and checks
 * which values were renamed, moved, rewritten, replaced or removed. The server scripts work on the
 * key at the server base path under LocalMachine, reached through serverStore. The client script
 * moves values from the old CurrentUser key to the new one. The base class deletes these keys
 * before and after each test, so each seeding starts from an empty store.
 */
namespace AcsConfig.Tests
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    using AcsConfig.RegistryUpgrade;
    using AcsConfig.RegistryUpgrade.ClientCurrentUser;
    using AcsConfig.RegistryUpgrade.ClientLocalMachine;
    using AcsConfig.RegistryUpgrade.Server;

    using CA.Core.RegistryAccess;
    using CA.Core.RegistryUpgrade.Scripts;

    using Microsoft.Win32;

    using WindowsClientApi.Common.RegistryAccess.Acs;

    using Xunit;

    public class RegistryUpgradeTests : AcsTestBase
    {
        /// <summary>
        /// The accessor opens the key on each call, so it can be made before the key exists.
        /// </summary>
        private readonly IRegistryAccessor serverStore;

        public RegistryUpgradeTests()
        {
            this.serverStore = this.Factory.CreateLocal(this.Paths.ServerBasePath);
        }

        /// <summary>
        /// Gets the server's data folder, which bears the name of its registry key.
        /// </summary>
        private string ServerDataFolder => "C:\\ProgramData\\" + this.Paths.ServerBasePath.Substring("Software\\".Length);

        [Fact]
        public void ServerScripts_UpgradeAVersion4StoreToTheCurrentVersion()
        {
            // Value names of the version 4 layout, which the chain should rename, move or drop.
            this.serverStore.Set("ExternalIPAddress", "host.test");
            this.serverStore.Set("TelemetrySentEnableMessage", true);
            this.serverStore.Set("TrackId", "user-1");
            this.serverStore.Set("ExternalApiPublicCertificatePath", this.ServerDataFolder + "\\Plugins\\api.pem");
            this.serverStore.Set("ExternalApiKey", "old-key");
            var scripts = new IServerRegistryUpgradeScript[]
            {
                new ServerVersion1To4(),
                new ServerVersion4To5(this.Factory, this.Paths),
                new ServerVersion5To6(this.Factory, this.Paths),
                new ServerVersion6To7(this.Factory, this.Paths),
                new ServerVersion7To8(this.Factory, this.Paths),
                new ServerVersion8To9(this.Factory, this.Paths),
            };

            // Only scripts from version 4 up run, in ascending FromVersion order, so
            // ServerVersion1To4 is skipped and the array order does not matter: 4To5, 5To6, 6To7,
            // 7To8, then 8To9.
            foreach (var script in scripts.Where(s => s.FromVersion >= 4).OrderBy(s => s.FromVersion))
            {
                script.Upgrade();
            }

            // A second run finds no ExternalIPAddress to drop.
            new ServerVersion4To5(this.Factory, this.Paths).Upgrade();

            // The highest ToVersion in the chain must equal the current server version.
            Assert.Equal(new RegistryVersionNumbers().ServerVersion, scripts.Max(s => s.ToVersion));
            var values = this.serverStore.GetAllSubValues();
            Assert.False(values.ContainsKey("ExternalIPAddress"));
            Assert.False(values.ContainsKey("ExternalApiKey"));
            // Telemetry values are renamed under the Telemetry. prefix, with TrackId becoming
            // Telemetry.UserId.
            Assert.True(this.serverStore.GetBoolean("Telemetry.SentEnableMessage"));
            Assert.Equal("user-1", this.serverStore.GetString("Telemetry.UserId"));
            // The certificate path moves from the Plugins folder to Components.
            Assert.Equal(this.ServerDataFolder + "\\Components\\api.pem", this.serverStore.GetString("ExternalApiPublicCertificatePath"));
            Assert.True(this.serverStore.GetBoolean(AcsServerRegistryKeys.RebootRequiredKey));
            // At the end of the chain the API key is held as protected bytes in a binary value.
            Assert.IsType<byte[]>(values[AcsServerRegistryKeys.ProtectedExternalApiKey]);
        }

        [Fact]
        public void Version6To7_RewritesOnlyPluginCertificatePaths_AndFlagsAReboot()
        {
            string plugins = this.ServerDataFolder + "\\Plugins";
            this.serverStore.Set("PluginsVendorCertificatePath", plugins + "\\vendor.pem");
            this.serverStore.Set("PluginsVendorKeyPath", plugins + "\\vendor.key");
            this.serverStore.Set("pluginsLowerCertificatePath", plugins + "\\lower.pem");
            // Four cases: a plugin certificate path, a plugin key path, a name starting in lower
            // case, and the API certificate path with its folder in upper case.
            this.serverStore.Set("ExternalApiPublicCertificatePath", plugins.ToUpperInvariant() + "\\api.pem");

            new ServerVersion6To7(this.Factory, this.Paths).Upgrade();

            // Only the first case is rewritten to Components; the other three keep their values,
            // and the step also sets the reboot flag.
            Assert.Equal(this.ServerDataFolder + "\\Components\\vendor.pem", this.serverStore.GetString("PluginsVendorCertificatePath"));
            Assert.Equal(plugins + "\\vendor.key", this.serverStore.GetString("PluginsVendorKeyPath"));
            Assert.Equal(plugins + "\\lower.pem", this.serverStore.GetString("pluginsLowerCertificatePath"));
            Assert.Equal(plugins.ToUpperInvariant() + "\\api.pem", this.serverStore.GetString("ExternalApiPublicCertificatePath"));
            Assert.True(this.serverStore.GetBoolean(AcsServerRegistryKeys.RebootRequiredKey));
        }

        [Fact]
        public void Version7To8StoresANewPlainKey_AndVersion8To9ReplacesItWithAProtectedOne()
        {
            this.serverStore.Set("ExternalApiKey", "old-key");

            new ServerVersion7To8(this.Factory, this.Paths).Upgrade();
            // ServerVersion7To8 stores its new key as plain text under the protected key's name.
            string plainKey = this.serverStore.GetString(AcsServerRegistryKeys.ProtectedExternalApiKey);
            Assert.Null(this.serverStore.GetString("ExternalApiKey"));
            // The old value is dropped, and a new GUID takes its place rather than "old-key".
            Assert.True(Guid.TryParse(plainKey, out _));

            new ServerVersion8To9(this.Factory, this.Paths).Upgrade();
            var protectedKey = (byte[])this.serverStore.GetAllSubValues()[AcsServerRegistryKeys.ProtectedExternalApiKey];
            // ServerVersion8To9 protects with LocalMachine scope, and unprotecting gives back
            // UTF-8 text.
            string newKey = Encoding.UTF8.GetString(ProtectedData.Unprotect(protectedKey, null, DataProtectionScope.LocalMachine));
            Assert.NotEqual(Encoding.UTF8.GetBytes(newKey), protectedKey);
            Assert.True(Guid.TryParse(newKey, out _));
            // The stored bytes are not the plain text, and the protected key is a different GUID
            // from the one that ServerVersion7To8 wrote.
            Assert.NotEqual(plainKey, newKey);
        }

        [Fact]
        public void ClientScript_MovesAndRenamesTelemetry_AndDeletesTheOldKeyOnlyWhenEmpty()
        {
            // The old store's key is the client base path plus " Client".
            IRegistryAccessor oldStore = this.Factory.CreateCurrentUser(this.OldClientPath);
            IRegistryAccessor newStore = this.Factory.CreateCurrentUser(this.Paths.ClientBasePath);
            oldStore.Set("Telemetry", true);
            oldStore.Set("TrackId", "user-1");
            oldStore.Set("Other", "kept");
            var script = new ClientCurrentUserVersion1To2(this.Factory);

            // The first run moves Telemetry to Telemetry.MayShareAnonymousData and TrackId to
            // Telemetry.UserId, and leaves Other in the old store.
            script.Upgrade();
            Assert.True(newStore.GetBoolean("Telemetry.MayShareAnonymousData"));
            Assert.Equal("user-1", newStore.GetString("Telemetry.UserId"));
            Assert.Equal(new[] { "Other" }, oldStore.GetAllSubValues().Keys);

            oldStore.DeleteValue("Other");
            // Once the old store has no values, a second run deletes its key, so opening the key
            // gives null.
            script.Upgrade();
            using (RegistryKey oldKey = Registry.CurrentUser.OpenSubKey(this.OldClientPath))
            {
                Assert.Null(oldKey);
            }

            // Each client script's ToVersion matches the current version of its store.
            var versions = new RegistryVersionNumbers();
            Assert.Equal(versions.ClientCurrentUserVersion, script.ToVersion);
            Assert.Equal(versions.ClientLocalMachineVersion, new ClientLocalMachineVersion1To3().ToVersion);
        }
    }
}
