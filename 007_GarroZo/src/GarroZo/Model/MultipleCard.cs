/*
 * Request body for adding a card to a member's multi-card checkout: merchant, shop and operator
 * identity, the card's encoded code, the project name, price and type flags. Most members are
 * strings that start as "". fProductPrice is a long starting at 0, and shopUniqueId is an
 * auto-property initialized to "".
 */
using GarroZo.Model.Professional;

namespace GarroZo.Model
{
    /// <summary>
    ///  会员一卡多收银（挂售卡use）添加卡请求对象
    /// </summary>
    public class MultipleCard
    {
        private string _merchantId = string.Empty;
        /// <summary>
        /// 商户编号
        /// </summary>
        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }

        private string _shopId = string.Empty;
        /// <summary>
        /// 门店内码
        /// </summary>
        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        private string _operId = string.Empty;
        /// <summary>
        /// 服务员工Pk
        /// </summary>
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        private string _operName = string.Empty;
        /// <summary>
        /// 服务员工名
        /// </summary>
        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        /// <summary>
        /// keyt is carried as-is; no salting or hashing is done in this class.
        /// </summary>
        private string _keyt = string.Empty;
        /// <summary>
        /// 8位服务员工加盐
        /// </summary>
        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }

        /// <summary>
        /// Receives an already encoded value; no encoding happens here.
        /// </summary>
        private string _darkCode = string.Empty;
        /// <summary>
        /// 卡暗码加密（not null）
        /// </summary>
        public string darkCode
        {
            get { return _darkCode; }
            set { _darkCode = value; }
        }

        private string _fProductName = string.Empty;
        /// <summary>
        /// 项目名称
        /// </summary>
        public string fProductName
        {
            get { return _fProductName; }
            set { _fProductName = value; }
        }

        /// <summary>
        /// The price is held as a long, like fItemPrice on Good, rather than as a string.
        /// </summary>
        private long _fProductPrice = 0;
        /// <summary>
        /// 项目价格
        /// </summary>
        public long fProductPrice
        {
            get { return _fProductPrice; }
            set { _fProductPrice = value; }
        }

        private string _cardProjectId = string.Empty;
        /// <summary>
        /// 商品码
        /// </summary>
        public string cardProjectId
        {
            get { return _cardProjectId; }
            set { _cardProjectId = value; }
        }

        /// <summary>
        /// （not null）fType=5
        /// </summary>
        private string _fType = string.Empty;
        /// <summary>
        /// The class does not set fType to 5; the caller must assign it.
        /// </summary>
        public string fType
        {
            get { return _fType; }
            set { _fType = value; }
        }

        /// <summary>
        /// 是否电子卡(0-是,1-不是)
        /// </summary>
        public string _IsECard = string.Empty;
        /// <summary>
        /// The backing fields _IsECard and _fIsECard are public, so they can be written directly
        /// around these properties. The two flags are stored separately and nothing keeps them in
        /// sync.
        /// </summary>
        public string IsECard
        {
            get
            {
                return _IsECard;
            }
            set
            {
                _IsECard = value;
            }
        }

        public string _fIsECard = string.Empty;
        public string fIsECard
        {
            get
            {
                return _fIsECard;
            }
            set
            {
                _fIsECard = value;
            }
        }

        /// <summary>
        /// Declared as an auto-property with an initializer, unlike the field-backed members above.
        /// </summary>
        public string shopUniqueId { get; set; } = "";
    }
}
