/*
 * Renames three values inside the server base key by giving each a Telemetry prefix, as the server
 * step from version 5 to 6. Two of the values are booleans and one is a string. Each rename reads
 * the old value, writes it under the new name and then deletes the old one. Nothing happens when
 * the old value is absent.
 */
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;

namespace AcsConfig.RegistryUpgrade.Server
{
    public class ServerVersion5To6 : IServerRegistryUpgradeScript
    {
        private readonly IRegistryAccessorFactory registryAccessorFactory;
        private readonly IKnownRegistryPaths knownRegistryPaths;

        public ServerVersion5To6(IRegistryAccessorFactory registryAccessorFactory, IKnownRegistryPaths knownRegistryPaths)
        {
            this.registryAccessorFactory = registryAccessorFactory;
            this.knownRegistryPaths = knownRegistryPaths;
        }

        public int FromVersion => 5;
        public int ToVersion => 6;

        public void Upgrade()
        {
            IRegistryAccessor registryAccessor = registryAccessorFactory.CreateLocal(knownRegistryPaths.ServerBasePath);
            // The order does not matter, because the three renames touch disjoint value names.
            RenameBooleanValue(registryAccessor, "TelemetrySentDisableMessage", "Telemetry.SentDisableMessage");
            RenameBooleanValue(registryAccessor, "TelemetrySentEnableMessage", "Telemetry.SentEnableMessage");
            RenameStringValue(registryAccessor, "TrackId", "Telemetry.UserId");
        }

        /// <summary>
        /// Writes before deleting, so if Set throws, the value survives under its old name. A
        /// second run after success finds nothing under the old name and leaves the new value
        /// alone.
        /// </summary>
        private void RenameBooleanValue(IRegistryAccessor registryAccessor, string oldName, string newName)
        {
            bool? value = registryAccessor.GetBoolean(oldName);
            if (value.HasValue)
            {
                registryAccessor.Set(newName, value.Value);
                registryAccessor.DeleteValue(oldName);
            }
        }

        /// <summary>
        /// Only null skips the rename; an empty string is carried over to the new name like any
        /// other value.
        /// </summary>
        private void RenameStringValue(IRegistryAccessor registryAccessor, string oldName, string newName)
        {
            string value = registryAccessor.GetString(oldName);
            if (value != null)
            {
                registryAccessor.Set(newName, value);
                registryAccessor.DeleteValue(oldName);
            }
        }
    }
}
