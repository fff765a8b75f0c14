/*
 * Moves four per-user values from an old client base path to a new one, renaming each of them, as
 * the step from version 1 to 2. Upgrade opens accessors on both paths through the injected
 * factory. For each value that is present, it writes the value under its new name and then deletes
 * it from the old key. Afterwards the old root key is deleted only if no values remain in it.
 */
using CA.Core.RegistryAccess;
using CA.Core.RegistryUpgrade.Scripts;

namespace AcsConfig.RegistryUpgrade.ClientCurrentUser
{
    public class ClientCurrentUserVersion1To2 : IClientCurrentUserRegistryUpgradeScript
    {
        private static readonly string OldBasePath = "SOFTWARE\\Axis Communications\\AXIS Camera Station Client";
        private static readonly string NewBasePath = "SOFTWARE\\Axis Communications\\AXIS Camera Station";

        private readonly IRegistryAccessorFactory registryAccessorFactory;

        public ClientCurrentUserVersion1To2(IRegistryAccessorFactory registryAccessorFactory)
        {
            this.registryAccessorFactory = registryAccessorFactory;
        }

        public int FromVersion => 1;
        public int ToVersion => 2;

        public void Upgrade()
        {
            var oldLocation = registryAccessorFactory.CreateCurrentUser(OldBasePath);
            var newLocation = registryAccessorFactory.CreateCurrentUser(NewBasePath);

            MoveBooleanValue(oldLocation, newLocation, "Telemetry", "Telemetry.MayShareAnonymousData");
            MoveBooleanValue(oldLocation, newLocation, "TelemetrySentDisableMessage", "Telemetry.SentDisableMessage");
            MoveBooleanValue(oldLocation, newLocation, "TelemetrySentEnableMessage", "Telemetry.SentEnableMessage");
            MoveStringValue(oldLocation, newLocation, "TrackId", "Telemetry.UserId");

            // Values that none of the four moves handle stay behind, and any one of them keeps the
            // old key alive. For example, a fifth unrelated value left under the old path means
            // the key is not deleted.
            if (oldLocation.GetAllSubValues().Count == 0)
            {
                oldLocation.DeleteRootKey();
            }
        }

        /// <summary>
        /// Writes before deleting, so if Set throws, the old value is still in place. A null from
        /// GetBoolean means there is nothing to move, and the new key is left untouched.
        /// </summary>
        private static void MoveBooleanValue(IRegistryAccessor oldLocation, IRegistryAccessor newLocation, string oldName, string newName)
        {
            bool? value = oldLocation.GetBoolean(oldName);
            if (value.HasValue)
            {
                newLocation.Set(newName, value.Value);
                oldLocation.DeleteValue(oldName);
            }
        }

        /// <summary>
        /// Only null skips the move; an empty string is copied to the new name and deleted from the
        /// old key like any other value.
        /// </summary>
        private static void MoveStringValue(IRegistryAccessor oldLocation, IRegistryAccessor newLocation, string oldName, string newName)
        {
            string value = oldLocation.GetString(oldName);
            if (value != null)
            {
                newLocation.Set(newName, value);
                oldLocation.DeleteValue(oldName);
            }
        }
    }
}
