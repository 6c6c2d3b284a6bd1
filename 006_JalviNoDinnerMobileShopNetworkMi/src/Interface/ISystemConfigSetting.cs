using System.Collections.Generic;
using System.Data;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;


namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// System configuration and registration contract. Unlike the other business contracts, some
    /// members return plain values (string, List, bool, DataTable) instead of APIResult, so callers
    /// must handle their errors differently.
    /// </summary>
    public interface ISystemConfigSetting : IBaseBusiness
    {
        /// <summary>
        /// Returns nothing, so a caller gets no result from this call.
        /// </summary>
        void Test(string value);
        /// <summary>
        /// Returns the configuration as a raw string, not wrapped in an APIResult.
        /// </summary>
        string GetConfigInfo();

        /// <summary>
        /// Takes the configuration as one string; its format is set by the implementation.
        /// </summary>
        APIResult SaveConfig(string config);
        /// <summary>
        /// 设置启用其他功能
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="enableValue"></param>
        /// <returns></returns>
        APIResult EnableDevice(string deviceId, string enableValue);
        /// <summary>
        /// 仅更新IPad的详细信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        APIResult UpdateIpadInfo(string info);
        /// <summary>
        /// 仅删除IPad的详细信息（不影响注册表信息）
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        APIResult DeleteIpadInfo(string info);

        /// <summary>
        /// 验证注册码
        /// </summary>
        /// <param name="type"></param>
        /// <param name="strRegPad"></param>
        /// <param name="lockSerialNo"></param>
        /// <returns></returns>
        APIResult CheckRegCode(int type, string strRegPad, string lockSerialNo);
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="regIPadQty"></param>
        /// <returns></returns>
        APIResult SaveIPadConnectionCount(int regIPadQty, string strRegPad, string lockNo);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="regQty"></param>
        /// <returns></returns>
        APIResult SaveSystemConnectionCount(int regQty, string strRegPhone, string lockNo);

        /// <summary>
        /// 清除POS的所有注册信息
        /// </summary>
        /// <param name="lockNo"></param>
        /// <returns></returns>
        APIResult DeletePosRegist(string lockNo);
        /// <summary>
        /// 清楚IPad机的注册信息
        /// </summary>
        /// <param name="lockNo"></param>
        /// <returns></returns>
        APIResult DeleteIPadRegist(string lockNo);


        /// <summary>
        /// 读取锁的固定不变的信息
        /// </summary>
        /// <returns></returns>
        List<string> DoGetLockInfo();
        /// <summary>
        /// 获取注册码
        /// </summary>
        /// <param name="lockNo"></param>
        /// <returns></returns>
        APIResult GetMobilePosRegistCode(string lockNo);
        /// <summary>
        /// 获取注册码(批发）
        /// </summary>
        /// <param name="lockNo"></param>
        /// <returns></returns>
        APIResult GetIPadRegistCode(string lockNo);


        /// <summary>
        /// 获取下载菜式系列
        /// </summary>
        /// <param name="displayMode"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        List<DishSeriesModel> GetDownloadDishSeries(DishSeriesDisplayMode displayMode, string deviceId);
        /// <summary>
        /// 设置需要下载的菜式系列
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        bool SetDeviceDownloadDishSeries(IList<DishSeriesModel> list, DishSeriesDisplayMode displayMode, string deviceId);

        /// <summary>
        /// Unlike GetDownloadDishSeries, this takes no DishSeriesDisplayMode, so it returns the
        /// series for deviceId regardless of mode.
        /// </summary>
        IList<DishSeriesModel> LoadDeviceDisplayedDishSeries(string deviceId);

        /// <summary>
        /// 获取支付方式
        /// </summary>
        /// <returns></returns>
        DataTable GetPayModelTable();
    }
}
