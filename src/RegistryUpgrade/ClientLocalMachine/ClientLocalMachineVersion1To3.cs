/*
 * Declares the 1-to-3 client machine-wide upgrade step with an empty Upgrade, so only the recorded
 * version advances.
 */
using CA.Core.RegistryUpgrade.Scripts;

namespace AcsConfig.RegistryUpgrade.ClientLocalMachine
{
    public class ClientLocalMachineVersion1To3 : IClientLocalMachineRegistryUpgradeScript
    {
        public int FromVersion => 1;

        public int ToVersion => 3;

        public void Upgrade()
        {
        }
    }
}
