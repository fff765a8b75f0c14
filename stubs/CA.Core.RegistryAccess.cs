// Stand-in for the registry access of the CA.Core library, on the Microsoft.Win32 registry (file-backed under Mono).
namespace CA.Core.RegistryAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    using Microsoft.Win32;

    public interface IKnownRegistryKeys
    {
    }

    public interface IKnownRegistryPaths
    {
        string ServerBasePath { get; }
    }

    /// <summary>
    /// Reads and writes the values of one registry key.
    /// </summary>
    public interface IRegistryAccessor
    {
        int? GetInteger(string name);

        string GetString(string name);

        bool? GetBoolean(string name);

        void Set(string name, bool value);

        void Set(string name, string value);

        /// <summary>
        /// Stores the value encrypted with <see cref="ProtectedData"/>, so its plain text is not in the store.
        /// </summary>
        void SetProtected(string name, string value);

        void DeleteValue(string name);

        IDictionary<string, object> GetAllSubValues();

        void DeleteRootKey();
    }

    public interface IRegistryAccessorFactory
    {
        IRegistryAccessor CreateLocal(string path);

        IRegistryAccessor CreateCurrentUser(string path);
    }

    /// <summary>
    /// Creates accessors for keys under LocalMachine and CurrentUser.
    /// </summary>
    public class RegistryAccessorFactory : IRegistryAccessorFactory
    {
        public IRegistryAccessor CreateLocal(string path)
        {
            return new RegistryAccessor(RegistryHive.LocalMachine, RegistryView.Default, path);
        }

        public IRegistryAccessor CreateCurrentUser(string path)
        {
            return new RegistryAccessor(RegistryHive.CurrentUser, RegistryView.Default, path);
        }
    }

    /// <summary>
    /// Opens the key on each call. Reads of a missing key or value give null; writes create the key.
    /// </summary>
    public class RegistryAccessor : IRegistryAccessor
    {
        private readonly RegistryHive hive;
        private readonly RegistryView view;
        private readonly string path;

        public RegistryAccessor(RegistryHive hive, RegistryView view, string path)
        {
            this.hive = hive;
            this.view = view;
            this.path = path;
        }

        public int? GetInteger(string name) => this.GetValue(name) as int?;

        public string GetString(string name) => this.GetValue(name) as string;

        public bool? GetBoolean(string name) => OldRegistryAccessor.ToBoolean(this.GetValue(name));

        public void Set(string name, bool value) => this.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);

        public void Set(string name, string value) => this.SetValue(name, value, RegistryValueKind.String);

        public void SetProtected(string name, string value)
        {
            byte[] protectedValue = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.LocalMachine);
            this.SetValue(name, protectedValue, RegistryValueKind.Binary);
        }

        public void DeleteValue(string name)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, this.view))
            using (RegistryKey key = baseKey.OpenSubKey(this.path, true))
            {
                key?.DeleteValue(name, false);
            }
        }

        public IDictionary<string, object> GetAllSubValues()
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, this.view))
            using (RegistryKey key = baseKey.OpenSubKey(this.path))
            {
                return key?.GetValueNames().ToDictionary(name => name, name => key.GetValue(name)) ?? new Dictionary<string, object>();
            }
        }

        public void DeleteRootKey()
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, this.view))
            {
                baseKey.DeleteSubKeyTree(this.path, false);
            }
        }

        private object GetValue(string name)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, this.view))
            using (RegistryKey key = baseKey.OpenSubKey(this.path))
            {
                return key?.GetValue(name);
            }
        }

        private void SetValue(string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, this.view))
            using (RegistryKey key = baseKey.CreateSubKey(this.path))
            {
                key.SetValue(name, value, kind);
            }
        }
    }

    /// <summary>
    /// Reads and writes the values of an opened key, which it closes when disposed.
    /// </summary>
    public sealed class OldRegistryAccessor : IDisposable
    {
        private readonly RegistryKey key;
        private readonly bool readOnly;

        public OldRegistryAccessor(RegistryKey key, bool readOnly = false)
        {
            this.key = key;
            this.readOnly = readOnly;
        }

        public int? GetInteger(string name) => this.key.GetValue(name) as int?;

        public string GetString(string name) => this.key.GetValue(name) as string;

        public bool? GetBoolean(string name) => ToBoolean(this.key.GetValue(name));

        public void Set(string name, int value) => this.SetValue(name, value, RegistryValueKind.DWord);

        public void Set(string name, string value) => this.SetValue(name, value, RegistryValueKind.String);

        public void Set(string name, bool value) => this.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);

        public void Dispose()
        {
            this.key.Dispose();
        }

        /// <summary>
        /// Booleans are stored as a DWORD, 1 for true and 0 for false.
        /// </summary>
        internal static bool? ToBoolean(object value) => value is int number ? number != 0 : (bool?)null;

        private void SetValue(string name, object value, RegistryValueKind kind)
        {
            if (this.readOnly)
            {
                throw new InvalidOperationException("The registry key was opened read-only.");
            }

            this.key.SetValue(name, value, kind);
        }
    }

    /// <summary>
    /// Opens and creates keys from their path segments.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Mono keeps one registry tree for every view, so there is no separate 32-bit tree to set up.
        /// </summary>
        public static void Initialize(bool treeView32BitEnabled)
        {
        }

        /// <summary>
        /// Opens an existing key; throws when it doesn't exist.
        /// </summary>
        public static RegistryKey OpenRegistryKey(RegistryHive hive, RegistryView view, IList<string> pathSegments, bool writable = false)
        {
            string path = string.Join("\\", pathSegments);
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                return baseKey.OpenSubKey(path, writable) ?? throw new InvalidOperationException("The registry key " + path + " does not exist.");
            }
        }

        /// <summary>
        /// Creates the key, or opens it when it exists, for writing.
        /// </summary>
        public static RegistryKey CreateRegistryKey(RegistryHive hive, RegistryView view, IList<string> pathSegments)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                return baseKey.CreateSubKey(string.Join("\\", pathSegments));
            }
        }
    }
}
