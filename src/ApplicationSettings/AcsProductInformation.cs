namespace AcsConfig.ApplicationSettings
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using CA.Core;
    using CA.Core.ApplicationSettings;
    using CA.Core.FeatureToggling;

    public class AcsProductInformation : IProductInformation
    {
        private const string PribeVo = "PribeVo";
        private const string PribeVoPro = "PribeVo Pro";

        public AcsProductInformation(AxisProductType axisProductType = AxisProductType.Unknown)
        {
            var versionInfo = ProcessFileVersionInfo();
            this.ProductName = versionInfo.ProductName;
            this.ProductVersion = versionInfo.ProductVersion;
            // Formats 5, 2 and 7 as "5.02.007": the minor part is padded to two digits and the
            // build part to three, so callers get a fixed-width version string.
            this.FileVersion = string.Format(CultureInfo.InvariantCulture, "{0:0}.{1:00}.{2:000}", versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart);
            this.FileMajorVersion = versionInfo.FileMajorPart;
            this.ExpectedMajorVersion = 5;
            this.Copyright = versionInfo.LegalCopyright;
            this.ProductFullName = versionInfo.FileDescription;
            this.AxisProductType = axisProductType;
            // Both UI names come from the file version resources and differ from the plain names
            // only when the ACSPUI feature is on. The replacement also matches inside "PribeVo
            // Pro", so a name that already holds it would be doubled.
            this.ProductUIName = DevelopmentFeatures.ACSPUI ? ProductName.Replace(PribeVo, PribeVoPro) : this.ProductName;
            this.ProductUIFullName = DevelopmentFeatures.ACSPUI ? ProductFullName.Replace(PribeVo, PribeVoPro) : this.ProductFullName;
            // This overrides the value of 5 set above, so the last assignment wins. Set any new
            // default before this line or it is lost when ACSPUI is on.
            this.ExpectedMajorVersion = DevelopmentFeatures.ACSPUI ? 6 : this.ExpectedMajorVersion;
        }

        public string CompanyName => "NorroVo";

        public string ProductName { get; }

        public string ProductUIName { get; }

        public string ProductFullName { get; }

        public string ProductUIFullName { get; }

        public string ProductVersion { get; }

        public string FileVersion { get; }

        public int FileMajorVersion { get; }

        public int ExpectedMajorVersion { get; }

        public string Copyright { get; }

        public AxisProduct AxisProduct => AxisProduct.ServerApplication;

        public AxisProductType AxisProductType { get; }

        /// <summary>
        /// Reads the version resources of the host executable, not of this assembly, so the values
        /// depend on which process loads the class.
        /// </summary>
        private static FileVersionInfo ProcessFileVersionInfo()
        {
            // Under Mono the main module is the runtime itself, so the entry assembly stands for the
            // host executable there.
            return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()?.Location ?? Process.GetCurrentProcess().MainModule.FileName);
        }
    }
}
