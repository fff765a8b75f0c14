/*
 * Supplies the registry key names for the server language, the client language and an update agent
 * deployment. The first two come from shared key constants, and the third is a fixed path under
 * the software hive.
 */
using CA.Core.RegistryAccess;
using WindowsClientApi.Common.RegistryAccess.Acs;

namespace AcsConfig.RegistryAccess
{
    public class AcsKnownRegistryKeys : IKnownRegistryKeys
    {
        public string ServerLanguage { get; } = AcsServerRegistryKeys.ServerLanguageKey;
        public string ClientLanguage { get; } = AcsClientRegistryKeys.LanguageKey;
        public string ServerUpdateAgentDeployment { get; } = "SOFTWARE\\Axis Communications\\AXIS Update Service Agent\\Deployments\\06e40f22-573c-47e2-8eac-88630fcfa0a8";
    }
}
