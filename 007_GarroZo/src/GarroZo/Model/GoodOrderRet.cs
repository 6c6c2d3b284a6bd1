/*
 * Wraps an order response: a status code, a message and a logic code as strings, plus a result
 * payload. Every field is preset, so result is a ready empty GoodOrderRetInfo, not null, until a
 * caller assigns null.
 */
namespace GarroZo.Model {
    public class GoodOrderRet {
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

        private GoodOrderRetInfo _result = new GoodOrderRetInfo();

        public GoodOrderRetInfo result {
            get { return _result; }
            set { _result = value; }
        }

        private string _logicCode = string.Empty;

        public string logicCode {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
    }
}
