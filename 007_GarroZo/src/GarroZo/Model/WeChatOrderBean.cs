/*
 * Models a response with the same shape as GoodOrderRet: a status code, a message and a logic
 * code, plus a result object whose only value is payKey.
 */
namespace GarroZo.Model {
    public class WeChatOrderReverseRet {
        private string _retCode = string.Empty;

        public string retCode {
            get { return _retCode; }
            set { _retCode = value; }
        }

        private string _msg = string.Empty;

        public string msg {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// Preset to an empty WeChatOrderReverseRetInfo, so reading result.payKey on a new instance
        /// yields an empty string rather than throwing.
        /// </summary>
        private WeChatOrderReverseRetInfo _result = new WeChatOrderReverseRetInfo();

        public WeChatOrderReverseRetInfo result {
            get { return _result; }
            set { _result = value; }
        }

        private string _logicCode = string.Empty;

        public string logicCode {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
    }

    public class WeChatOrderReverseRetInfo {
        private string _payKey = string.Empty;

        public string payKey {
            get { return _payKey; }
            set { _payKey = value; }
        }
    }
}
