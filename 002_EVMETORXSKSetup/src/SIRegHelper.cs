/*
 * Wraps Microsoft.Win32.Registry for callers that name keys by full path. Reads and writes hand
 * the path straight to Registry.GetValue and SetValue, which split off the hive themselves.
 * Deletion splits the hive here through OpenRoot, because DeleteSubKeyTree must be called on an
 * opened parent key.
 */
using Microsoft.Win32;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// Registry access by full key path, such as "HKEY_LOCAL_MACHINE\SOFTWARE\...".
    /// </summary>
    public static class SIRegHelper
    {
        public static void SetRegistryKey(string keyPath, string name, string value)
        {
            // Registry.SetValue creates a missing key and stores a string as REG_SZ.
            Registry.SetValue(keyPath, name, value);
        }

        public static string GetRegistryKey(string keyPath, string name, string defaultValue)
        {
            object value = Registry.GetValue(keyPath, name, defaultValue);
            // Registry.GetValue returns null rather than defaultValue when the key itself is
            // missing, so this check turns that case into defaultValue as well.
            return value == null ? defaultValue : value.ToString();
        }

        /// <summary>True when the key exists and holds the value.</summary>
        public static bool IsRegKeyExists(string keyPath, string valueName)
        {
            return Registry.GetValue(keyPath, valueName, null) != null;
        }

        /// <summary>Deletes subKeyName with all below it; a missing key is left alone.</summary>
        public static void DelRegistryTree(string parentPath, string subKeyName)
        {
            // Example: "HKEY_LOCAL_MACHINE\SOFTWARE\X\" trims to "HKEY_LOCAL_MACHINE\SOFTWARE\X"
            // and cut is 18. The root is LocalMachine, and "SOFTWARE\X" is opened writable as the
            // parent.
            string path = parentPath.TrimEnd('\\');
            int cut = path.IndexOf('\\');
            RegistryKey root = OpenRoot(cut < 0 ? path : path.Substring(0, cut));
            // When the path names only a hive, that hive is the parent.
            using (RegistryKey parent = cut < 0 ? root : root.OpenSubKey(path.Substring(cut + 1), true))
            {
                if (parent != null)
                {
                    // The false argument lets an absent subKeyName pass without an exception.
                    parent.DeleteSubKeyTree(subKeyName, false);
                }
            }
        }

        private static RegistryKey OpenRoot(string name)
        {
            // The match ignores case. HKEY_LOCAL_MACHINE and any unrecognised name both fall to
            // the LocalMachine default.
            switch (name.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER": return Registry.CurrentUser;
                case "HKEY_CLASSES_ROOT": return Registry.ClassesRoot;
                case "HKEY_USERS": return Registry.Users;
                default: return Registry.LocalMachine;
            }
        }
    }
}
