/*
 * Holds a login reply in four properties: resultCode, resultMsg and logicCode as uninterpreted
 * strings, plus a nested BasePlatformResponseData payload. Every field starts as an empty string
 * or a new object, so a fresh instance can be read without null checks unless a setter assigns
 * null.
 */
namespace GarroZo.Model
{
    public class PayLoginRet
    {
        /// <summary>
        /// 结果编码
        /// </summary>
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// 结果描述
        /// </summary>
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
        /// <summary>
        /// BasePlatformResponseData
        /// </summary>
        public BasePlatformResponseData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        /// <summary>
        /// logicCode
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultCode = string.Empty;
        private string _resultMsg = string.Empty;
        private BasePlatformResponseData _basePlatformResponseData = new BasePlatformResponseData();
        private string _logicCode = string.Empty;
    }
}
