/*
 * Describes a payment request built up over one or more payment rounds. It holds identifiers
 * (shop, terminal, operator, member, pay key, access token), serial numbers and times, the chosen
 * bank, and the Alipay, WeChat and PosTong configuration objects. It also holds running totals of
 * paid, discounted and unpaid money, refundable amounts per channel, and payList, a list of
 * DisCountInfo entries. Every member is a get/set over a backing field with no checks between
 * members, so keeping the totals consistent with payList is up to the code that fills the model.
 * Strings start empty or at fixed codes, money at zero, offLine at false, and the list and objects
 * as new instances.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// 支付请求
    /// </summary>
    public class PayModel
    {
        
        /// <summary>
        /// 多轮支付标志位
        /// </summary>
        public string evmetorPayId
        {
            set
            {
                _evmetorPayId = value;
            }
            get
            {
                return _evmetorPayId;
            }

        }

        /// <summary>
        /// 所有多轮支付标志位
        /// </summary>
        public string interationPayAll
        {
            set
            {
                _interationPayAll = value;
            }
            get
            {
                return _interationPayAll;
            }

        }

        /// <summary>
        /// onOff starts at "0" and is stored as text; it matches the OrderKey default of the same
        /// name.
        /// </summary>
        public string onOff
        {
            set
            {
                _onOff = value;
            }
            get
            {
                return _onOff;
            }

        }

        /// <summary>
        /// 是哪个平台上的公共卡券
        /// </summary>
        public string ticketUserType
        {
            set
            {
                _ticketUserType = value;
            }
            get
            {
                return _ticketUserType;
            }

        }
        /// <summary>
        /// 1.51对账流水号
        /// </summary>
        public string kzPaySeq
        {
            set
            {
                _kzPaySeq = value;
            }
            get
            {
                return _kzPaySeq;
            }
        }

        /// <summary>
        /// posTongConfigInfo starts as a new PosTongConfigInfo with empty terminal and merchant
        /// codes; assigning replaces the reference.
        /// </summary>
        public PosTongConfigInfo posTongConfigInfo
        {
            set
            {
                _posTongConfigInfo = value;
            }
            get
            {
                return _posTongConfigInfo;
            }
        }

        /// <summary>
        /// 是否使用接口缓存
        /// </summary>
        public string isFafa
        {
            set
            {
                _isFafa = value;
            }
            get
            {
                return _isFafa;
            }
        }
        /// <summary>
        /// 支付流水
        /// </summary>
        public string payExtSeq
        {
            set
            {
                _payExtSeq = value;
            }
            get
            {
                return _payExtSeq;
            }
        }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string orderTime
        {
            set
            {
                _orderTime = value;
            }
            get
            {
                return _orderTime;
            }
        }
        /// <summary>
        /// 口令
        /// </summary>
        public string accessToken
        {
            set
            {
                _accessToken = value;
            }
            get
            {
                return _accessToken;
            }
        }
        /// <summary>
        /// 优惠
        /// </summary>
        public string type
        {
            set
            {
                _type = value;
             }
            get
            {
               return  _type;
            }
        }

        /// <summary>
        /// 记录Key值
        /// </summary>
        public string keyt
        {
            set
            {
                _keyt = value;
            }
            get
            {
               return _keyt;
            }
        }
        /// <summary>
        /// 选择银行
        /// </summary>
        public string bankNo
        {
            set
            {
                _bankNo = value;
            }
            get
            {
                return _bankNo;
            }
        }
        /// <summary>
        /// isFafa is a string defaulting to "0", so checks must compare text, not a boolean.
        /// </summary>
        private string _isFafa = "0";
        private PosTongConfigInfo _posTongConfigInfo = new PosTongConfigInfo();
        /// <summary>
        /// Both serial numbers start empty and are stored exactly as given.
        /// </summary>
        private string _payExtSeq = string.Empty;
        private string _kzPaySeq = string.Empty;
        private string _accessToken = string.Empty;
        private string _orderTime = string.Empty;
        /// <summary>
        /// ticketUserType starts at "0", matching OrderKey's default.
        /// </summary>
        private string _ticketUserType = "0";
        private string _onOff = "0";
        /// <summary>
        /// This flag starts at "0" here but at "1" in OrderKey, so copying a reply into a request
        /// must assign it explicitly to carry the value over.
        /// </summary>
        private string _interationPayAll = "0";
        private string _evmetorPayId = string.Empty;
        /// <summary>
        /// 支付宝支付配置
        /// </summary>
        public AlipayPayConfigInfo alipayPayConfigInfo
        {
            set
            {
                _alipayPayConfigInfo = value;
            }
            get
            {
                return _alipayPayConfigInfo;
            }
        }
        /// <summary>
        /// The Alipay configuration starts as a new instance, so alipayPayConfigInfo.fPublicKey is
        /// empty and its other strings are null.
        /// </summary>
        private AlipayPayConfigInfo _alipayPayConfigInfo = new AlipayPayConfigInfo();
        /// <summary>
        /// 选择微信支付
        /// </summary>
        public WechatPayConfigInfo wechatPayConfigInfo
        {
            set
            {
                _wechatPayConfigInfo = value;
            }
            get
            {
                return _wechatPayConfigInfo;
            }
        }

        /// <summary>
        /// The WeChat configuration starts as a new instance whose strings are null.
        /// </summary>
        private WechatPayConfigInfo _wechatPayConfigInfo = new WechatPayConfigInfo();

        /// <summary>
        /// bankNo starts as "00", the same default OrderKey uses.
        /// </summary>
        private string _bankNo = "00";
        /// <summary>
        /// keyt and type start empty and are only stored and returned.
        /// </summary>
        private string _keyt = string.Empty;
        private string _type = string.Empty;
        /// <summary>
        /// 操作员
        /// </summary>
        public string operId
        {
            set
            {
                _operId = value;
            }
            get
            {
                return _operId;
            }
        }
        private string _operId = string.Empty;
        /// <summary>
        /// 门店编号
        /// </summary>
        public string shopId
        {
            set
            {
                _shopId = value;
            }
            get
            {
                return _shopId;
            }
        }
        
        /// <summary>
        /// 终端编号
        /// </summary>
        public string terminalNo
        {
            set
            {
                _terminalNo = value;
            }
            get
            {
                return _terminalNo;
            }
        }
        /// <summary>
        /// 会员Key
        /// </summary>
        public string payKey
        {
            set
            {
                _payKey = value;
            }
            get
            {
                return _payKey;
            }
        }        

        /// <summary>
        /// 本系统可以返还的金额
        /// </summary>
        public decimal kzCanReturnMoney
        {
            set
            {
                _kzCanReturnMoney = value;
            }
            get
            {
                return _kzCanReturnMoney;
            }
        }
        /// <summary>
        /// 微信可以返还的金额 
        /// </summary>
        public decimal wxCanReturnMoney
        {
            set
            {
                _wxCanReturnMoney = value;
            }
            get
            {
                return _wxCanReturnMoney;
            }
        }

        /// <summary>
        /// 支付宝可以返还的金额 
        /// </summary>
        public decimal alipayCanReturnMoney
        {
            set
            {
                _alipayCanReturnMoney = value;
            }
            get
            {
                return _alipayCanReturnMoney;
            }
        }

        /// <summary>
        /// 会员Id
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
        private string _shopId = string.Empty;
        private string _terminalNo = string.Empty;
        private string _payKey = string.Empty;
        /// <summary>
        /// The three refundable amounts are decimals starting at zero, and each channel's amount is
        /// kept separately; nothing here checks them against paidMoney.
        /// </summary>
        private decimal _kzCanReturnMoney = 0;
        private decimal _wxCanReturnMoney = 0;
        private decimal _alipayCanReturnMoney = 0;
        private string _memberId = string.Empty;

        /// <summary>
        /// offLine is a plain bool; nothing here changes it, so it stays false unless a caller sets
        /// it.
        /// </summary>
        public bool offLine
        {
            set
            {
                _offLine = value;
            }
            get
            {
                return _offLine;
            }
        }
        private bool _offLine = false;

        /// <summary>
        /// _time and _orderTime are separate fields, both documented as payment time; setting one
        /// does not change the other.
        /// </summary>
        private string _time = string.Empty;
        /// <summary>
        /// 支付时间
        /// </summary>
        public string time
        {
            set
            {
                _time = value;
            }
            get
            {
                return _time;
            }
        }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal paidMoney
        {
            // paidMoney is decimal while DisCountInfo.PaidMoney is double, so summing the list
            // needs a cast per entry. Adding 0.1 and 0.2 as doubles gives 0.30000000000000004, but
            // casting each to decimal first gives exactly 0.3.
            set
            {
                _paidMoney = value;
            }
            get
            {
                return _paidMoney;
            }
        }

        /// <summary>
        /// 优惠合计
        /// </summary>
        public decimal disCountMoney
        {
            set
            {
                _disCountMoney = value;
            }
            get
            {
                return _disCountMoney;
            }
        }

        /// <summary>
        /// 未支付金额
        /// </summary>
        public decimal unpaidMoney
        {
            // unpaidMoney is stored as given; nothing here derives it from other fields or updates
            // it when payList changes.
            set
            {
                _unpaidMoney = value;
            }
            get
            {
                return _unpaidMoney;
            }
        }

        /// <summary>
        /// 支付列表
        /// </summary>
        public List<DisCountInfo> payList
        {
            set
            {
                _payList = value;
            }
            get
            {
                return _payList;
            }
        }
        /// <summary>
        /// payList starts as an empty list, not null, so iterating an unfilled request yields no
        /// entries.
        /// </summary>
        private List<DisCountInfo> _payList = new List<DisCountInfo>();
        /// <summary>
        /// The totals start at zero and are only stored and returned.
        /// </summary>
        private decimal _paidMoney = 0;
        private decimal _disCountMoney = 0;
        private decimal _unpaidMoney = 0;
    }

    /// <summary>
    /// Holds a terminal code and a merchant code; both start empty and are set independently.
    /// </summary>
    public class PosTongConfigInfo
    {
        /// <summary>
        /// 终端号
        /// </summary>
        public string terminalCode
        {
            set
            {
                _terminalCode = value;
            }
            get
            {
                return _terminalCode;
            }
        }
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchantCode
        {
            set
            {
                _merchantCode = value;
            }
            get
            {
                return _merchantCode;
            }
        }
        /// <summary>
        /// Empty defaults mean an unfilled configuration reads as two empty strings rather than
        /// nulls.
        /// </summary>
        private string _terminalCode = string.Empty;
        private string _merchantCode = string.Empty;
    }
}
