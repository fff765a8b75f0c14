/*
 * Sets target schema versions for the server, per-user client and machine-wide client settings;
 * each matches the highest ToVersion among these upgrade steps.
 */
using CA.Core.RegistryUpgrade;

namespace AcsConfig.RegistryUpgrade
{
    public class RegistryVersionNumbers : IRegistryVersionNumbers
    {
        public int ServerVersion => 9;
        public int ClientCurrentUserVersion => 2;
        public int ClientLocalMachineVersion => 3;
    }
}
