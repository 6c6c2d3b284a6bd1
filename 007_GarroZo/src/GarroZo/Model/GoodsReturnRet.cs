/*
 * Groups the identifiers of a goods return: a shop id, two order numbers, a customer code and a
 * table code. Each is a plain string that starts empty and is stored unchanged, and nothing checks
 * that the two order numbers agree or that any of them is filled.
 */
namespace GarroZo.Model {
    public class GoodsReturnRet {
        private string _shopUniqueId = string.Empty;

        public string shopUniqueId {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }

        private string _fOrderNum = string.Empty;

        public string fOrderNum {
            get { return _fOrderNum; }
            set { _fOrderNum = value; }
        }

        private string _fExtOrderNumber = string.Empty;

        public string fExtOrderNumber {
            get { return _fExtOrderNumber; }
            set { _fExtOrderNumber = value; }
        }

        private string _fCusCode = string.Empty;

        public string fCusCode {
            get { return _fCusCode; }
            set { _fCusCode = value; }
        }

        private string _fTableCode = string.Empty;

        public string fTableCode {
            get { return _fTableCode; }
            set { _fTableCode = value; }
        }
    }
}
