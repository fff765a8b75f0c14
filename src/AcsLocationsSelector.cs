/*
 * Chooses the locations implementation for the build: release builds get AcsLocations and debug
 * builds get AcsDebugLocations. Each call creates a new DynamicPaths and passes it to whichever
 * one is returned.
 */
using CA.Core.ApplicationSettings;
using AcsConfig.ApplicationSettings;
using AcsConfig.DebugConfiguration;

namespace AcsConfig
{
    public static class AcsLocationsSelector
    {

        public static ILocations GetAcsLocationsType(IProductInformation productInformation, bool isBuildDebug)
        {
            var dynamicPaths = new DynamicPaths();

            if (!isBuildDebug)
            {
                return new AcsLocations(productInformation, dynamicPaths);
            }

            return new AcsDebugLocations(productInformation, dynamicPaths);
        }
    }
}
