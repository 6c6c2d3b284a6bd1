using System;
using System.IO;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// The product values of this setup and its folder layout. The install wizard sets Location
    /// and ClientType; an uninstall run fills the rest from the Uninstall key (GetUnInstallParm).
    /// Every string is non-null, since each one may be written into the registry.
    /// </summary>
    public static class SetupConfig
    {
        public static string ProductGuid = "{6F1D2A7C-3B58-4E0D-9C2A-5E7B1F04D8A3}";
        public static string AppCode = "XSK";
        public static string AppName = "XSK门店系统";
        public static string ProductName = "EVMETOR XSK门店系统";
        public static string Brand = "EVMETOR";
        public static string Version = "3.5";
        public static string LockSrvAppName = "";
        public static string LockSrvName = "";
        public static string CustomerName = "";
        public static string DBName = "";
        public static string ServicesID = "";
        public static string AgentId = "";
        public static string MerchantCode = "";
        public static string ClientType = "0";

        /// <summary>The install folder: &lt;drive root&gt;/evmetor/&lt;AppCode&gt; until the wizard sets it.</summary>
        public static string Location = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "evmetor", AppCode);

        /// <summary>Where Data1 (the client program) is unpacked.</summary>
        public static string HostInstallLocation
        {
            get { return GetClientDirectory(); }
        }

        /// <summary>The database's data folder, under the unpacked PostgreSQL.</summary>
        public static string DBPath
        {
            get { return Path.Combine(GetPgSQLDirectory(), "data"); }
        }

        public static string GetClientDirectory()
        {
            return Path.Combine(Location, "Client");
        }

        public static string GetMakeOutDirectory()
        {
            return Path.Combine(Location, "MakeOut");
        }

        public static string GetPgSQLDirectory()
        {
            return Path.Combine(Location, "pgsql");
        }

        /// <summary>
        /// Beside Location, not inside it: the uninstaller copy runs from here and must outlive the
        /// deletion of the install folder.
        /// </summary>
        public static string GetUninstallExePath()
        {
            string parent = Path.GetFullPath(Path.Combine(Location.TrimEnd('\\', '/'), ".."));
            return Path.Combine(parent, AppCode + ".Uninstall");
        }
    }
}
