/*
 * Replaces the external API key, as the server step from version 7 to 8. It deletes the
 * ExternalApiKey value, writes a newly generated GUID string under the protected external API key
 * name with a plain Set, and then flags RebootRequired.
 */
using System;
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;
using WindowsClientApi.Common.RegistryAccess.Acs;

namespace AcsConfig.RegistryUpgrade.Server
{
    public class ServerVersion7To8 : IServerRegistryUpgradeScript
    {
        private readonly IRegistryAccessorFactory registryAccessorFactory;
        private readonly IKnownRegistryPaths knownRegistryPaths;

        public ServerVersion7To8(IRegistryAccessorFactory registryAccessorFactory, IKnownRegistryPaths knownRegistryPaths)
        {
            this.registryAccessorFactory = registryAccessorFactory;
            this.knownRegistryPaths = knownRegistryPaths;
        }

        public int FromVersion => 7;
        public int ToVersion => 8;

        public void Upgrade()
        {
            var rootKeyAccessor = registryAccessorFactory.CreateLocal(knownRegistryPaths.ServerBasePath);

            rootKeyAccessor.DeleteValue("ExternalApiKey");

            // The old key is never read, so the new value has no relation to the deleted one. It
            // is the standard GUID text of 32 hexadecimal digits in five hyphen-separated groups.
            string apiKey = Guid.NewGuid().ToString();
            rootKeyAccessor.Set(AcsServerRegistryKeys.ProtectedExternalApiKey, apiKey);

            SetComponentRebootRequired(rootKeyAccessor);
        }

        private static void SetComponentRebootRequired(IRegistryAccessor registryAccessor)
        {
            registryAccessor.Set("RebootRequired", true);
        }
    }
}
