using Microsoft.Win32;

namespace EVMETOR.Core
{
    /// <summary>Values kept under HKEY_LOCAL_MACHINE for the store programs to read.</summary>
    public static class RegistryStorage
    {
        public static void SaveBeforeExit(string value, string subKeyPath, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(subKeyPath))
            {
                key.SetValue(name, value);
            }
        }
    }
}
