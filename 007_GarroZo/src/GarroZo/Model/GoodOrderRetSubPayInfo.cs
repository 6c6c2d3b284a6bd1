/*
 * Describes one sub-payment line of an order, collected in GoodOrderRetInfo.paySubInfos. All four
 * values are strings that default to empty, and fFeeShow is text, so any amount in it must be
 * parsed before use.
 */
namespace GarroZo.Model {
    public class GoodOrderRetSubPayInfo {
        private string _fPayName = string.Empty;

        public string fPayName {
            get { return _fPayName; }
            set { _fPayName = value; }
        }
        private string _fCardNo = string.Empty;

        public string fCardNo {
            get { return _fCardNo; }
            set { _fCardNo = value; }
        }
        private string _fFeeShow = string.Empty;

        public string fFeeShow {
            get { return _fFeeShow; }
            set { _fFeeShow = value; }
        }
        private string _fPayType = string.Empty;

        public string fPayType {
            get { return _fPayType; }
            set { _fPayType = value; }
        }
    }
}
