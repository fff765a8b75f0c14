/*
 * Writes settings through the server, client and language accessors and reads them back from the
 * same instance, from a new instance or straight from the key, and checks how absent or zero
 * values read. Server settings live under LocalMachine, while client settings and the preferred
 * language live under CurrentUser. The base class deletes these keys before and after each test,
 * so every test starts from missing keys.
 */
namespace AcsConfig.Tests
{
    using System;

    using AcsConfig.RegistryAccess;

    using Microsoft.Win32;

    using WindowsClientApi.Common.RegistryAccess.Acs;

    using Xunit;

    public class RegistryAccessTests : AcsTestBase
    {
        [Fact]
        public void ServerSettings_WrittenByAWritableInstance_ReadBackReadOnly()
        {
            var server = new ServerRegistryAccessor();
            server.SetServerFriendlyName("Front desk");
            server.SetPortNumberBase(55800);
            server.SetProxyHost("proxy.test");
            server.SetProxyPort(3128);
            server.SetBackupCount(7);

            // Passing false makes the instance read-only. A fresh instance shows that the values
            // were stored in the registry and not held in memory.
            var readOnly = new ServerRegistryAccessor(false);
            Assert.Equal("Front desk", readOnly.GetServerFriendlyName());
            Assert.Equal(55800, readOnly.GetPortNumberBase());
            Assert.Equal("proxy.test", readOnly.GetProxyHost());
            Assert.Equal(3128, readOnly.GetProxyPort());
            Assert.Equal(7, readOnly.GetBackupCount());
        }

        [Fact]
        public void ServerSettings_ReadProxyPortZeroAsNone_SnapshotCacheOnUnlessOff_IntervalsInSeconds()
        {
            var server = new ServerRegistryAccessor();
            server.SetProxyPort(0);
            // A stored proxy port of 0 reads back as null, meaning no proxy port.
            Assert.Null(server.GetProxyPort());
            // With no value stored, the snapshot cache reads as on and the recheck interval reads
            // as null.
            Assert.True(server.GetUseSnapshotCache());
            Assert.Null(server.GetHttpStatusRecheckInterval());

            this.Factory.CreateLocal(AcsServerRegistryKeys.ServerRegistryRootPath).Set(AcsServerRegistryKeys.UseSnapshotCacheKey, false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AcsServerRegistryKeys.ServerRegistryRootPath))
            {
                // Stored as a raw DWORD of 90, which the accessor turns into seconds.
                key.SetValue(AcsServerRegistryKeys.HttpStatusRecheckIntervalKey, 90, RegistryValueKind.DWord);
            }

            // The instance made before these writes sees them, so values are read from the key on
            // each call.
            Assert.False(server.GetUseSnapshotCache());
            Assert.Equal(TimeSpan.FromSeconds(90), server.GetHttpStatusRecheckInterval());
        }

        [Fact]
        public void ReadOnlyServerSettings_OnAMissingKey_Throw()
        {
            // The base class removed the server key, so the read-only accessor finds no key and
            // throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => new ServerRegistryAccessor(false).GetServerFriendlyName());
        }

        [Fact]
        public void ClientSettings_RoundTripInCurrentUser_AndReadAbsentValuesAsNone()
        {
            var client = new ClientRegistryAccessor();
            Assert.Null(client.GetProxyPort());
            Assert.Null(client.GetProxyBypassLocals());
            Assert.Null(client.GetRmrRoot());
            // An absent value makes GetIsSraEnableLocal false rather than null.
            Assert.False(client.GetIsSraEnableLocal());

            client.SetProxyType(1);
            client.SetProxyAddress("proxy.test");
            client.SetProxyPort(3128);
            client.SetProxyBypassLocals(true);
            client.SetProxyExceptions("*.test");
            var clientRoot = this.Factory.CreateCurrentUser("SOFTWARE\\" + Company + "\\" + Product);
            // These two are written straight to the key that the client accessor reads,
            // SOFTWARE\company\product under CurrentUser.
            clientRoot.Set(AcsClientRegistryKeys.RmrRootKey, "https://rmr.test");
            clientRoot.Set(AcsClientRegistryKeys.SraEnableLocalKey, true);

            Assert.Equal(1, client.GetProxyType());
            Assert.Equal("proxy.test", client.GetProxyAddress());
            Assert.Equal(3128, client.GetProxyPort());
            Assert.True(client.GetProxyBypassLocals());
            Assert.Equal("*.test", client.GetProxyExceptions());
            Assert.Equal("https://rmr.test", client.GetRmrRoot());
            Assert.True(client.GetIsSraEnableLocal());
        }

        [Fact]
        public void Language_PreferredPerUser_InstalledFromTheMachineKey()
        {
            var language = new LanguageRegistryAccessor();
            Assert.Null(language.GetPreferredLanguage());

            language.SetPreferredLanguage("sv-SE");
            // The installed language comes from the same path under LocalMachine, so the two
            // values live in different hives and neither overwrites the other.
            this.Factory.CreateLocal("SOFTWARE\\" + Company + "\\" + Product).Set(AcsClientRegistryKeys.LanguageKey, "en-US");

            Assert.Equal("sv-SE", language.GetPreferredLanguage());
            Assert.Equal("en-US", language.GetInstalledLanguage());
        }
    }
}
