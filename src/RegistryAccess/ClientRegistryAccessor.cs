/*
 * Reads and writes per-user client settings as named registry values: the proxy settings, the Rmr
 * root and the Sra local flag. Every public method opens a fresh accessor through
 * RegistryAccessor.GetCurrentUserRoot, does one get or set, and disposes the accessor through
 * using. As a result, no key handle outlives a call and no state carries over between calls.
 * RegistryAccessor builds the key path from the environment's company and product names. It picks
 * the 64-bit or 32-bit registry view from the operating system.
 */
using System.Collections.Generic;
using CA.Core.ApplicationSettings;
using CA.Core.Environments;
using CA.Core.RegistryAccess;
using WindowsClientApi.Common.RegistryAccess.Acs;

namespace AcsConfig.RegistryAccess
{
    /// <summary>
    /// Holds no fields, so instances are interchangeable and calls do not depend on each other's
    /// order.
    /// </summary>
    public class ClientRegistryAccessor : IClientProxySettings, IRmrSettings
    {
        #region IClientProxySettings

        /// <summary>
        /// The nullable return passes through whatever GetInteger yields for this key, without any
        /// substitution.
        /// </summary>
        public int? GetProxyType()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetInteger(AcsClientRegistryKeys.ProxyTypeKey);
        }

        public void SetProxyType(int proxyType)
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.ProxyTypeKey, proxyType);
        }

        public string GetProxyAddress()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetString(AcsClientRegistryKeys.ProxyAddressKey);
        }

        public void SetProxyAddress(string proxyAddress)
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.ProxyAddressKey, proxyAddress);
        }

        public int? GetProxyPort()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetInteger(AcsClientRegistryKeys.ProxyPortKey);
        }

        public void SetProxyPort(int proxyPort)
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.ProxyPortKey, proxyPort);
        }

        public bool? GetProxyBypassLocals()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetBoolean(AcsClientRegistryKeys.ProxyBypassLocalsKey);
        }

        public void SetProxyBypassLocals(bool value)
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.ProxyBypassLocalsKey, value);
        }

        public string GetProxyExceptions()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetString(AcsClientRegistryKeys.ProxyExceptionKey);
        }

        public void SetProxyExceptions(string proxyExceptions)
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                registryAccessor.Set(AcsClientRegistryKeys.ProxyExceptionKey, proxyExceptions);
        }
        #endregion

        #region IRmrSettings

        /// <summary>
        /// Reads from the per-user root, not the machine-wide one, so each Windows user can have a
        /// different value.
        /// </summary>
        public string GetRmrRoot()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetString(AcsClientRegistryKeys.RmrRootKey);
        }

        /// <summary>
        /// A null from GetBoolean, whatever its cause, is reported as false, so callers of this
        /// member never see an unset state.
        /// </summary>
        public bool GetIsSraEnableLocal()
        {
            using (OldRegistryAccessor registryAccessor = RegistryAccessor.GetCurrentUserRoot())
                return registryAccessor.GetBoolean(AcsClientRegistryKeys.SraEnableLocalKey) ?? false;
        }
        #endregion

    }

    /// <summary>
    /// Opens the client's registry root in either hive. Callers receive the OldRegistryAccessor and
    /// must dispose it, as every caller in this document does with using.
    /// </summary>
    static class RegistryAccessor
    {
        public static OldRegistryAccessor GetLocalMachineRoot()
        {
            IList<string> pathSegments = AcsClientRegistryKeys.GetLocalMachineRegistryPathSegments(AxisEnvironment.CompanyName, AxisEnvironment.ProductName);
            // Calls RegistryHelper.OpenRegistryKey for the machine-wide hive, while
            // GetCurrentUserRoot calls CreateRegistryKey for the per-user hive.
            return new OldRegistryAccessor(RegistryHelper.OpenRegistryKey(Microsoft.Win32.RegistryHive.LocalMachine, DetermineRegistryView(), pathSegments, false), true);
        }

        public static OldRegistryAccessor GetCurrentUserRoot()
        {
            // Reuses the segments built for the machine-wide root, so per-user and machine-wide
            // settings sit at the same relative path in their own hives.
            IList<string> pathSegments = AcsClientRegistryKeys.GetLocalMachineRegistryPathSegments(AxisEnvironment.CompanyName, AxisEnvironment.ProductName);
            return new OldRegistryAccessor(RegistryHelper.CreateRegistryKey(Microsoft.Win32.RegistryHive.CurrentUser, DetermineRegistryView(), pathSegments), false);
        }

        /// <summary>
        /// Follows the operating system's bitness, not the process's. A 32-bit process on 64-bit
        /// Windows therefore still reads the 64-bit view instead of the redirected 32-bit keys.
        /// </summary>
        public static Microsoft.Win32.RegistryView DetermineRegistryView()
        {
            if (System.Environment.Is64BitOperatingSystem)
                return Microsoft.Win32.RegistryView.Registry64;
            else
                return Microsoft.Win32.RegistryView.Registry32;
        }
    }
}
