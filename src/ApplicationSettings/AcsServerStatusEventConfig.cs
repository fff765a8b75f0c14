/*
 * Reports a fixed UDP port, 15156, for server status event configuration.
 */
namespace AcsConfig.ApplicationSettings
{
    using Axis.Core.DependencyInjection;
    using CA.Core.ApplicationSettings;

    [SingleInstance]
    public class AcsServerStatusEventConfig : IServerStatusEventConfig
    {
        public int UdpPort => 15156;
    }
}
