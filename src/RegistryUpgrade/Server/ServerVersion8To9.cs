/*
 * Replaces the external API key, as the server step from version 8 to 9. It deletes the value
 * under the protected external API key name and stores a newly generated GUID string there through
 * SetProtected instead of Set. It then flags RebootRequired.
 */
using System;
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;
using WindowsClientApi.Common.RegistryAccess.Acs;

namespace AcsConfig.RegistryUpgrade.Server
{
    public class ServerVersion8To9 : IServerRegistryUpgradeScript
    {
        private readonly IRegistryAccessorFactory registryAccessorFactory;
        private readonly IKnownRegistryPaths knownRegistryPaths;

        public ServerVersion8To9(IRegistryAccessorFactory registryAccessorFactory, IKnownRegistryPaths knownRegistryPaths)
        {
            this.registryAccessorFactory = registryAccessorFactory;
            this.knownRegistryPaths = knownRegistryPaths;
        }

        public int FromVersion => 8;
        public int ToVersion => 9;

        public void Upgrade()
        {
            var rootKeyAccessor = registryAccessorFactory.CreateLocal(knownRegistryPaths.ServerBasePath);

            // The key written by the 7-to-8 step is discarded unread, so running both steps in
            // sequence generates two keys and keeps only the second.
            rootKeyAccessor.DeleteValue(AcsServerRegistryKeys.ProtectedExternalApiKey);

            string apiKey = Guid.NewGuid().ToString();
            // Writing under the same name the deletion just cleared means this value replaces
            // whatever the previous step stored there.
            rootKeyAccessor.SetProtected(AcsServerRegistryKeys.ProtectedExternalApiKey, apiKey);

            SetComponentRebootRequired(rootKeyAccessor);
        }

        private static void SetComponentRebootRequired(IRegistryAccessor registryAccessor)
        {
            registryAccessor.Set("RebootRequired", true);
        }
    }
}
