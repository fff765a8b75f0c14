/*
 * Reads and writes the language setting under one key name in two hives. The per-user root holds
 * the preferred language, which can be read and written. The machine-wide root holds the installed
 * language, which is only read here.
 */
using CA.Core.ApplicationSettings;
using WindowsClientApi.Common.RegistryAccess.Acs;

namespace AcsConfig.RegistryAccess
{
    public class LanguageRegistryAccessor : ILanguageRegistryAccessor
    {
        public string GetPreferredLanguage()
        {
            using (var registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetString(AcsClientRegistryKeys.LanguageKey);
        }

        /// <summary>
        /// Uses the same key name as the preferred language but reads it from the local-machine
        /// root, which GetLocalMachineRoot opens rather than creates.
        /// </summary>
        public string GetInstalledLanguage()
        {
            using (var registryAccessor = RegistryAccessor.GetLocalMachineRoot())
                return registryAccessor.GetString(AcsClientRegistryKeys.LanguageKey);
        }

        public void SetPreferredLanguage(string language)
        {
            using (var registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.LanguageKey, language);
        }
    }
}
