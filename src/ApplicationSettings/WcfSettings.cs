/*
 * Supplies the constant product suffix "ACS" for WCF settings.
 */
namespace AcsConfig.ApplicationSettings
{
    using CA.Core.ApplicationSettings;

    public class WcfSettings : IWcfSettings
    {
        public string ProductSuffix => "ACS";
    }
}
