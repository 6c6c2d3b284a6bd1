using System.Diagnostics;
using Microsoft.Win32;

namespace EVMETOR.Core
{
    /// <summary>Checks around the VC++ 2010 (x86) runtime installer that the setup may run.</summary>
    public static class LicenseHelper
    {
        /// <summary>True when the VC++ 2010 x86 runtime is registered.</summary>
        public static bool CheckVirsualC_Plus_Plus()
        {
            foreach (string key in new[] { @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\x86",
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\VisualStudio\10.0\VC\VCRedist\x86" })
            {
                if (Equals(Registry.GetValue(key, "Installed", null), 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>True once no vcredist installer process runs any more.</summary>
        public static bool CheckPermissionSetUpProcess()
        {
            return Process.GetProcessesByName("vcredist").Length == 0;
        }
    }
}
