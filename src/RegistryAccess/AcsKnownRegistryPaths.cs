/*
 * Supplies the fixed registry base paths, relative to a hive, that hold the server settings and
 * the client settings.
 */
using CA.Core.RegistryAccess;

namespace AcsConfig.RegistryAccess
{
    public class AcsKnownRegistryPaths : IKnownRegistryPaths
    {
        public string ServerBasePath => "Software\\Axis Communications\\AXIS Camera Station Server";
        public string ClientBasePath => "Software\\Axis Communications\\AXIS Camera Station";
    }
}
