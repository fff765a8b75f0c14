namespace AcsConfig.Tests
{
    using System;
    using System.IO;

    using AcsConfig.ApplicationSettings;
    using AcsConfig.RegistryAccess;

    using CA.Core.ApplicationSettings;
    using CA.Core.Environments;
    using CA.Core.RegistryAccess;

    /// <summary>
    /// Sets the host's names and version, as the product's programs do at start, and removes the
    /// registry keys and data folders that a test wrote.
    /// </summary>
    public abstract class AcsTestBase : IDisposable
    {
        protected const string Company = "NorroVoTests";

        protected const string Product = "PribeVoTests";

        protected AcsTestBase()
        {
            AxisEnvironment.CompanyName = Company;
            AxisEnvironment.ProductName = Product;
            AxisEnvironment.Version = "5.02.007";
            this.Dispose();
        }

        protected RegistryAccessorFactory Factory { get; } = new RegistryAccessorFactory();

        protected AcsKnownRegistryPaths Paths { get; } = new AcsKnownRegistryPaths();

        /// <summary>
        /// Gets the client's store of version 1, which ClientCurrentUserVersion1To2 empties.
        /// </summary>
        protected string OldClientPath => this.Paths.ClientBasePath + " Client";

        public void Dispose()
        {
            this.Factory.CreateLocal("SOFTWARE\\" + Company).DeleteRootKey();
            this.Factory.CreateCurrentUser("SOFTWARE\\" + Company).DeleteRootKey();
            this.Factory.CreateLocal(this.Paths.ServerBasePath).DeleteRootKey();
            this.Factory.CreateCurrentUser(this.Paths.ClientBasePath).DeleteRootKey();
            this.Factory.CreateCurrentUser(this.OldClientPath).DeleteRootKey();
            if (Directory.Exists(AxisEnvironment.CompanyDataFolderPath))
            {
                Directory.Delete(AxisEnvironment.CompanyDataFolderPath, true);
            }
        }

        /// <summary>
        /// Folders of a fixed layout, for the locations built on them.
        /// </summary>
        protected sealed class TestPaths : IDynamicPaths
        {
            public TestPaths(string applicationAssemblyPath)
            {
                this.ApplicationAssemblyPath = applicationAssemblyPath;
            }

            public string InstallationPath => "/install";

            public string ApplicationAssemblyPath { get; }

            public string ApplicationDataPath => "/data";
        }

        /// <summary>
        /// Product information of a fixed version, where the host's would vary with the test runner.
        /// </summary>
        protected sealed class TestProduct : IProductInformation
        {
            public string CompanyName => "NorroVo";

            public string ProductName => "PribeVo";

            public string FileVersion => "5.02.007";
        }
    }
}
