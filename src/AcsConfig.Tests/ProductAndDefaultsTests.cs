/*
 * Checks that product information formats the host version, that server defaults are placed from
 * the given locations and stay within their bounds, and that a known registry key name matches the
 * value that the language accessor writes.
 */
namespace AcsConfig.Tests
{
    using System;
    using System.IO;

    using AcsConfig.ApplicationSettings;
    using AcsConfig.DebugConfiguration;
    using AcsConfig.RegistryAccess;

    using CA.Core;

    using Xunit;

    public class ProductAndDefaultsTests : AcsTestBase
    {
        [Fact]
        public void ProductInformation_FormatsTheHostVersion_AndKeepsTheProductType()
        {
            var productInformation = new AcsProductInformation(AxisProductType.Client);

            // One digit group followed by groups of two and three digits, as in the "5.02.007"
            // that the base class sets.
            Assert.Matches(@"^\d+\.\d{2}\.\d{3}$", productInformation.FileVersion);
            Assert.Equal(AxisProductType.Client, productInformation.AxisProductType);
            Assert.Equal(5, productInformation.ExpectedMajorVersion);
        }

        [Fact]
        public void ServerDefaults_PlaceDatabasesAndBackups_AndKeepTheBackupCountInItsBounds()
        {
            // Cutting at the last src gives /repo as the sandbox root.
            var locations = new AcsDebugLocations(new TestProduct(), new TestPaths("/repo/src/bin"));
            var defaults = new AcsServerDefaultValues(locations);

            Assert.Equal(locations.ServerDatabasesFilePath, Path.GetDirectoryName(defaults.DefaultMainDatabasePath));
            Assert.Equal(locations.ServerDatabasesFilePath, Path.GetDirectoryName(defaults.DefaultLogDatabasePath));
            Assert.Equal(locations.ServerDatabasesFilePath, Path.GetDirectoryName(defaults.DefaultRecordingDatabasePath));
            // Backups and prerecorded videos sit directly in the unversioned server folder, not in
            // the databases folder.
            Assert.Equal(locations.UnversionedServerApplicationPath, Path.GetDirectoryName(defaults.DefaultDatabaseBackupDir));
            Assert.Equal(locations.UnversionedServerApplicationPath, Path.GetDirectoryName(defaults.PublicPrerecordedVideosDirectory));
            Assert.InRange(defaults.DefaultBackupCount, defaults.MinBackupCount, defaults.MaxBackupCount);

            // The password is taken when the defaults are built, so only a new instance reads the
            // variable. The finally block clears it, so other tests see no override.
            Environment.SetEnvironmentVariable("ACS_DATABASE_PASSWORD", "changed-at-install");
            try
            {
                Assert.Equal("changed-at-install", new AcsServerDefaultValues(locations).DatabasePassword);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ACS_DATABASE_PASSWORD", null);
            }
        }

        [Fact]
        public void KnownRegistryKeys_NameTheValueThatTheLanguageAccessorStores()
        {
            // Written under CurrentUser at SOFTWARE\company\product, the same key that is read
            // below.
            new LanguageRegistryAccessor().SetPreferredLanguage("fi-FI");

            var clientRoot = this.Factory.CreateCurrentUser("SOFTWARE\\" + Company + "\\" + Product);
            Assert.Equal("fi-FI", clientRoot.GetString(new AcsKnownRegistryKeys().ClientLanguage));
        }
    }
}
