/*
 * Holds two compile-time constant ID strings, named Client and ServiceControl.
 */
namespace AcsConfig.ApplicationSettings
{
    public static class AppUserModelID
    {
        public const string Client = "NorroVo.PribeVo.Client";
        public const string ServiceControl = "NorroVo.PribeVo.ServiceControl";
    }
}
