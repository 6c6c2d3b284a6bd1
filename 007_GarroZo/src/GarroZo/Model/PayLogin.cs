/*
 * Carries the three values sent when logging in for payment: store code, member key and payment
 * type. Each is a string property over a backing field that starts empty, so an unset value reads
 * as an empty string rather than null.
 */
namespace GarroZo.Model
{
    public class PayLogin
    {
        /// <summary>
        ///门店编码
        /// </summary>
        public string shopUniqueId
        {
            set
            {
                _shopUniqueId = value;
            }
            get
            {
                return _shopUniqueId;
            }
        }
        /// <summary>
        /// 会员主键编码
        /// </summary>
        public string memberId
        {
            set
            {
                _memberId = value;
            }
            get
            {
                return _memberId;
            }
        }
        /// <summary>
        /// 支付类型
        /// </summary>
        public string fOrderType
        {
            // The payment type is stored as text and is not checked against any set of codes here.
            set
            {
                _fOrderType = value;
            }
            get
            {
                return _fOrderType;
            }
        }


        /// <summary>
        /// The empty-string defaults let callers test Length or compare with string.Empty without
        /// null checks.
        /// </summary>
        private string _shopUniqueId = string.Empty;
        private string _memberId = string.Empty;
        private string _fOrderType = string.Empty;
    }
}
