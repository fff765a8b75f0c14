/*
 * Checks how folder locations are chosen and built: the selector gives release or debug locations,
 * release locations lay paths out from the product's names and the data and install folders, and
 * debug locations move data into a sandbox found from the assembly path. TestProduct and TestPaths
 * from the base class fix the version and folders, so the expected strings do not depend on the
 * test runner.
 */
namespace AcsConfig.Tests
{
    using System;
    using System.IO;

    using AcsConfig.ApplicationSettings;
    using AcsConfig.DebugConfiguration;

    using CA.Core;
    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;

    using Xunit;

    public class LocationsTests : AcsTestBase
    {
        [Fact]
        public void Selector_GivesReleaseLocations_OrTheSandboxUnderTheRepository()
        {
            var productInformation = new AcsProductInformation(AxisProductType.Server);
            // Five levels above the test output folder; the debug sandbox is expected at
            // runtime/Core/Server beneath it.
            string repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

            Assert.IsType<AcsLocations>(AcsLocationsSelector.GetAcsLocationsType(productInformation, false));
            ILocations debugLocations = AcsLocationsSelector.GetAcsLocationsType(productInformation, true);
            Assert.IsType<AcsDebugLocations>(debugLocations);
            Assert.Equal(Path.Combine(repository, "runtime", "Core", "Server"), debugLocations.UnversionedServerApplicationPath);
        }

        [Fact]
        public void ReleaseLocations_BuildTheInstalledLayout()
        {
            var locations = new AcsLocations(new TestProduct(), new TestPaths("/install/Client/bin"));

            // Built from the data folder, the company name, and the product name plus " Server",
            // with no version in it.
            Assert.Equal("/data/NorroVo/PribeVo Server", locations.UnversionedServerApplicationPath);
            Assert.Equal(locations.UnversionedServerApplicationPath, locations.ServerDatabasesFilePath);
            Assert.Equal("/install/Core/Server 5.02.007", locations.ServerInstallationPath);
            // Server logs stay unversioned, while client logs carry the version that the base
            // constructor set.
            Assert.DoesNotContain(AxisEnvironment.Version, locations.ServerLogsFolderPathCurrentVersion);
            Assert.Contains(AxisEnvironment.Version, locations.ClientLogsFolderPathCurrentVersion);

            string folder = locations.UserAppSettingsFolderPathCurrentVersion;
            // Reading the property leaves the folder on disk.
            Assert.True(Directory.Exists(folder));
            Assert.Equal(Path.Combine(folder, "Desk.xml"), locations.GetUserAppSettingsFilePathCurrentVersion("Desk"));
        }

        [Fact]
        public void DebugLocations_TakeTheSandboxFromTheLastSrc_AndKeepTheOtherPaths()
        {
            // The path holds both src and SRC. The expected sandbox, /repo/src/tools/runtime,
            // shows that the cut is made at the last of them, whatever its case.
            var paths = new TestPaths("/repo/src/tools/SRC/bin/Debug");
            var debugLocations = new AcsDebugLocations(new TestProduct(), paths);
            var releaseLocations = new AcsLocations(new TestProduct(), paths);

            // Unlike the release layout, debug databases go to a Databases subfolder.
            Assert.Equal("/repo/src/tools/runtime/Core/Server/Databases", debugLocations.ServerDatabasesFilePath);
            Assert.Equal("/repo/src/tools/runtime/Core/Client 5.02.007/ClientSettings.xml", debugLocations.ClientSettingsFilePathCurrentVersion);
            Assert.Equal(releaseLocations.ServerInstallationPath, debugLocations.ServerInstallationPath);
            Assert.Equal(releaseLocations.LicenseAgreementFilePath, debugLocations.LicenseAgreementFilePath);
            // With no src segment to cut at, the constructor throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => new AcsDebugLocations(new TestProduct(), new TestPaths("/repo/bin/Debug")));
        }
    }
}
