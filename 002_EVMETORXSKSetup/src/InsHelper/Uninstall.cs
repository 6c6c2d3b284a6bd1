/*
 * Reads an installed product's settings back from its Windows uninstall registry entry into the
 * shared static SetupConfig, so that an uninstall run can work with the values the install stored.
 * GetUnInstallParm builds the key path from the given subkey name. It stops with an exception when
 * SIRegHelper reports no ProductID value there, and otherwise copies each stored value into a
 * SetupConfig field. It must run before any code that reads those fields.
 */
using System;

namespace EVMETOR.XSK.Setup.InsHelper
{
    /// <summary>
    /// 取得卸载程序参数
    /// </summary>
    public class Uninstall
    {
        #region  获取卸载程序参数
        /// <summary>
        /// 获取卸载各参数
        /// </summary>
        /// <param name="guid">uninstall 的子项名</param>
        public static void GetUnInstallParm(string guid)
        {
            string UninstallPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + guid;

            //判断卸载项是否存在
            if (!SIRegHelper.IsRegKeyExists(UninstallPath, "ProductID"))
            {
                // Nothing in SetupConfig has been changed yet when this throws, so an invalid
                // subkey name leaves the earlier values in place.
                throw new Exception("卸载参数错误！");
            }

            // The subkey name itself becomes the product GUID, so later code works with the same
            // identifier the caller passed in.
            SetupConfig.ProductGuid = guid;
            // Each lookup passes a fallback of empty string, so a value that was never written
            // reads as "" rather than failing the whole call.
            SetupConfig.Location = SIRegHelper.GetRegistryKey(UninstallPath, "InstallLocation", "");
            SetupConfig.Brand = SIRegHelper.GetRegistryKey(UninstallPath, "Brand", "");
            SetupConfig.AppName = SIRegHelper.GetRegistryKey(UninstallPath, "ProductName", "");
            SetupConfig.ProductName = SIRegHelper.GetRegistryKey(UninstallPath, "FullName", "");
            SetupConfig.Version = SIRegHelper.GetRegistryKey(UninstallPath, "DisplayVersion", "");
            SetupConfig.LockSrvAppName = SIRegHelper.GetRegistryKey(UninstallPath, "ServiceApp", "");
            SetupConfig.LockSrvName = SIRegHelper.GetRegistryKey(UninstallPath, "ServiceName", "");
            SetupConfig.CustomerName = SIRegHelper.GetRegistryKey(UninstallPath, "CustomerName", "");
            SetupConfig.DBName = SIRegHelper.GetRegistryKey(UninstallPath, "DBName", "");
            SetupConfig.ServicesID = SIRegHelper.GetRegistryKey(UninstallPath, "ServicesID", "");
            SetupConfig.AgentId = SIRegHelper.GetRegistryKey(UninstallPath, "AgentId", "");
            SetupConfig.MerchantCode = SIRegHelper.GetRegistryKey(UninstallPath, "MerchantCode", "");
            // ClientType is the only value with a non-empty fallback: an entry without it reads as
            // "0".
            SetupConfig.ClientType = SIRegHelper.GetRegistryKey(UninstallPath, "ClientType","0");

        }
        #endregion

    }
}
