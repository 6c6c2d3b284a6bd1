/*
 * Request data for a lookup in which most fields are plain settable strings, while merchantId and
 * keyt are read-only and fall back to GlobalResource.UserConfig, and payKey is seeded from
 * GlobalResource.PayKey when the object is built.
 */
namespace GarroZo.Model
{
    public class WeChatMarketInfo
    {
        private string _merchantId = string.Empty;
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchantId
        {
            get
            {
                // _merchantId has no setter and is never assigned here, so it stays empty and
                // every read goes to UserConfig["MerchantId"]; that throws KeyNotFoundException
                // when the key is absent, for example before InitConfig.Init has run.
                if (string.IsNullOrEmpty(_merchantId))
                    return Global.GlobalResource.UserConfig["MerchantId"].ToString();
                else
                    return _merchantId;
            }
        }
        private string _shopId = string.Empty;
        /// <summary>
        /// 门店ID
        /// </summary>
        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }
        private string _terminalNo = string.Empty;
        /// <summary>
        /// 终端号
        /// </summary>
        public string terminalNo
        {
            get { return _terminalNo; }
            set { _terminalNo = value; }
        }
        private string _operId = string.Empty;
        /// <summary>
        /// 操作员
        /// </summary>
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }
        private string _time = string.Empty;
        /// <summary>
        /// 交易时间
        /// </summary>
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// Copied from GlobalResource.PayKey when the object is constructed. A later change to the
        /// global does not reach an existing instance, so set the global first or assign payKey
        /// directly.
        /// </summary>
        private string _payKey = Global.GlobalResource.PayKey;
        /// <summary>
        /// 交易流水（唯一）
        /// </summary>
        public string payKey
        {
            get { return _payKey; }
            set { _payKey = value; }
        }
        private string _keyt = string.Empty;

        public string keyt
        {
            get
            {
                // Same fallback as merchantId: _keyt is never assigned, so every read returns
                // UserConfig["Key"] and fails the same way when that key is missing.
                if (string.IsNullOrEmpty(_keyt))
                    return Global.GlobalResource.UserConfig["Key"].ToString();
                else
                    return _keyt;
            }
        }
    }
}
