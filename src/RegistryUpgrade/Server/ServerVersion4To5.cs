/*
 * Opens the server base key on the local machine through the injected factory and deletes the
 * ExternalIPAddress value, as the server step from version 4 to 5.
 */
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;

namespace AcsConfig.RegistryUpgrade.Server
{
    public class ServerVersion4To5 : IServerRegistryUpgradeScript
    {
        private readonly IRegistryAccessorFactory registryAccessorFactory;
        private readonly IKnownRegistryPaths knownRegistryPaths;

        public ServerVersion4To5(IRegistryAccessorFactory registryAccessorFactory, IKnownRegistryPaths knownRegistryPaths)
        {
            this.registryAccessorFactory = registryAccessorFactory;
            this.knownRegistryPaths = knownRegistryPaths;
        }

        public int FromVersion => 4;
        public int ToVersion => 5;

        public void Upgrade()
        {
            // The base path comes from the injected IKnownRegistryPaths, so the step works against
            // whichever path set is supplied.
            IRegistryAccessor registryAccessor = registryAccessorFactory.CreateLocal(knownRegistryPaths.ServerBasePath);
            registryAccessor.DeleteValue("ExternalIPAddress");
        }
    }
}
