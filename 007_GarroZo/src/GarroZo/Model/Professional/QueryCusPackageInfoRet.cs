/*
 * Holds the nested reply to a customer package query. QueryCusPackageInfoRet carries the status
 * strings and wraps QueryCusPackageInfoRetData, which wraps QueryCusPackageInfoResult, which holds
 * one package and a list of shops. Every nested object, string and list starts non-null. A caller
 * can therefore read basePlatformResponseData.baseMapResponse.packageInfo without null checks,
 * unless a setter has assigned null somewhere along the path.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 须以序列化传递到js
    /// </summary>
    public class QueryCusPackageInfoRet
    {
        /// <summary>
        /// Creating the data tree up front means a reply with only status fields set, such as a
        /// failure, still exposes an empty package and shop list instead of null.
        /// </summary>
        private QueryCusPackageInfoRetData _basePlatformResponseData = new QueryCusPackageInfoRetData();
        public QueryCusPackageInfoRetData basePlatformResponseData { get { return _basePlatformResponseData; } set { _basePlatformResponseData = value; } }
        /// <summary>
        /// 交易返回码(根据行业及第三方规范制定，如果返回码不为OK，reault将忽略，无需解析) System、NetSuccess、DataSuccess 
        /// </summary>
        private string _resultCode = string.Empty;
        public string resultCode { get { return _resultCode; } set { _resultCode = value; } }
        private string _logicCode = string.Empty;
        /// <summary>
        /// 交易参考号。
        /// </summary>
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        private string _resultMsg = string.Empty;
        /// <summary>
        /// 交易信息
        /// </summary>
        public string resultMsg { get { return _resultMsg; } set { _resultMsg = value; } }
    }


    /// <summary>
    /// 须以序列化传递到js
    /// </summary>
    public class QueryCusPackageInfoRetData
    {
        private QueryCusPackageInfoResult _baseMapResponse = new QueryCusPackageInfoResult();
        public QueryCusPackageInfoResult baseMapResponse { get { return _baseMapResponse; } set { _baseMapResponse = value; } }
    }
    public class QueryCusPackageInfoResult
    {
        private QueryCusPackageInfo _packageInfo = new QueryCusPackageInfo();
        public QueryCusPackageInfo packageInfo { get { return _packageInfo; } set { _packageInfo = value; } }
        /// <summary>
        /// Reuses the shop detail type from the shop list query. It starts as an empty list, so a
        /// package with no shops gives zero items rather than a null list.
        /// </summary>
        private List<QueryShopInfoListRetDetail> _shopList = new List<QueryShopInfoListRetDetail>();
        public List<QueryShopInfoListRetDetail> shopList { get { return _shopList; } set { _shopList = value; } }
    }
}
