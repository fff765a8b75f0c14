/*
 * Rewrites stored file paths from a Plugins folder under the server's data directory to a
 * Components folder, as the server step from version 6 to 7. It fixes one named certificate path
 * value, plus every value whose name starts with Plugins and ends with CertificatePath. Afterwards
 * it always sets RebootRequired to true, even when no path changed.
 */
using System;
using System.Linq;
using Axis.Core.Logging;
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;

namespace AcsConfig.RegistryUpgrade.Server
{
    public class ServerVersion6To7 : IServerRegistryUpgradeScript
    {
        private readonly IRegistryAccessorFactory registryAccessorFactory;
        private readonly IKnownRegistryPaths knownRegistryPaths;

        public ServerVersion6To7(IRegistryAccessorFactory registryAccessorFactory, IKnownRegistryPaths knownRegistryPaths)
        {
            this.registryAccessorFactory = registryAccessorFactory;
            this.knownRegistryPaths = knownRegistryPaths;
        }

        public int FromVersion => 6;
        public int ToVersion => 7;

        public void Upgrade()
        {
            var rootKeyAccessor = registryAccessorFactory.CreateLocal(knownRegistryPaths.ServerBasePath);

            ChangePluginToComponent(rootKeyAccessor, "ExternalApiPublicCertificatePath");

            // Names are matched ordinally and case-sensitively. For example,
            // PluginsFooCertificatePath qualifies, while pluginsFooCertificatePath and
            // PluginsFooPath do not.
            foreach (string path in rootKeyAccessor.GetAllSubValues().Keys.Where(IsPluginCertificatePath))
            {
                ChangePluginToComponent(rootKeyAccessor, path);
            }

            SetComponentRebootRequired(rootKeyAccessor);
        }

        private static void SetComponentRebootRequired(IRegistryAccessor registryAccessor)
        {
            registryAccessor.Set("RebootRequired", true);
        }

        private static bool IsPluginCertificatePath(string path)
        {
            return path.StartsWith("Plugins", StringComparison.Ordinal) && path.EndsWith("CertificatePath", StringComparison.Ordinal);
        }

        /// <summary>
        /// Skips blank or missing values. Otherwise it replaces the folder prefix wherever it
        /// occurs, then logs and writes only when the text changed. For example, a value containing
        /// Server\Plugins\X becomes Server\Components\X. Replace is case-sensitive, so a path
        /// spelled with other casing stays as it is.
        /// </summary>
        private void ChangePluginToComponent(IRegistryAccessor registryAccessor, string valueAddress)
        {
            string value = registryAccessor.GetString(valueAddress);
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            string newValue = value.Replace(
                "ProgramData\\Axis Communications\\AXIS Camera Station Server\\Plugins",
                "ProgramData\\Axis Communications\\AXIS Camera Station Server\\Components");

            if (value != newValue)
            {
                Log.Info($"Updated 'Plugin' to 'Component' at {valueAddress}");
                registryAccessor.Set(valueAddress, newValue);
            }
        }
    }
}
