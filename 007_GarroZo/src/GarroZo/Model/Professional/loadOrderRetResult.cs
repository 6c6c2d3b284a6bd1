/*
 * Reply to the load-order request. The status strings resultCode, logicCode and resultMsg sit
 * beside a BasePlatformResponseData payload.
 */
namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 加载订单页面 POS返回结果
    /// </summary>
    public class loadOrderRetResult
    {
        /// <summary>
        /// Created eagerly, so reading the payload of a fresh reply does not hit a null reference.
        /// </summary>
        private BasePlatformResponseData _basePlatformResponseData = new BasePlatformResponseData();
        public BasePlatformResponseData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        /// <summary>
        /// The three status strings start as "", so an unfilled reply has empty codes rather than
        /// null ones.
        /// </summary>
        private string _resultCode = string.Empty;
        public string resultCode
        {
            get{return _resultCode;}
            set{_resultCode = value;}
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
