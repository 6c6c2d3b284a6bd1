/*
 * Top-level reply of the package query. The status strings resultCode, logicCode and resultMsg sit
 * beside basePlatformResponseData, which nests baseMapResponse and then the cusPackageResultList
 * of package details.
 */
namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 套餐列表查询返回集合
    /// </summary>
    public class QueryCusPackageDetailsInfoRet
    {
        /// <summary>
        /// Created eagerly, so basePlatformResponseData.baseMapResponse.cusPackageResultList yields
        /// an empty list on a fresh reply instead of a null reference.
        /// </summary>
        private QueryCusPackageDetailsInfoRetData _basePlatformResponseData = new QueryCusPackageDetailsInfoRetData();
        public QueryCusPackageDetailsInfoRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        private string _resultCode = string.Empty;
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        private string _logicCode = string.Empty;
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultMsg = string.Empty;
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }
}
