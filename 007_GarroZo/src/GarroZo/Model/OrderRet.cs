/*
 * Describes the reply to a payment call. OrderRet carries a status code, a message and a logic
 * code, plus an OrderKey result that holds what the next call needs: the access token, order
 * number, pay key, reconciliation serial, multi-round pay flags, red packets, coupon list, bank
 * number and per-channel configuration. WechatPayConfigInfo, AlipayPayConfigInfo and
 * UnionPayConfigInfo only hold channel values. OrderRet starts with a fresh OrderKey, and OrderKey
 * starts with new lists and configuration objects, so those members read non-null until a caller
 * sets null. Most config strings start null; AlipayPayConfigInfo.fPublicKey starts empty.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// Status and message are strings, so checks must compare text such as "1", not numbers; all
    /// three fields start empty.
    /// </summary>
    public class OrderRet
    {
        private string _retCode = string.Empty;
        private string _msg = string.Empty;
        private string _logicCode = string.Empty;

        /// <summary>
        /// logicCode has no documented meaning here; it starts as an empty string and is only
        /// stored and returned.
        /// </summary>
        public string logicCode
        {
            set
            {
                _logicCode = value;
            }
            get
            {
                return _logicCode;
            }
        }
        /// <summary>
        /// 均为成功返回状态码
        /// 1响应成功，2需要输入密码，3需要验证，4需要刷新token,数据均用"result"返回
        /// </summary>
        public string retCode
        {
            // The documented codes are compared as strings, and the empty default matches none of
            // them, so an unfilled reply counts as no known status.
            set
            {
                _retCode = value;
            }
            get
            {
                return _retCode;
            }
        }
        /// <summary>
        /// 错误信息描述 
        /// </summary>
        public string msg
        {
            set
            {
                _msg = value;
            }
            get
            {
                return _msg;
            }
        }
        /// <summary>
        /// 可以继续调用的key
        /// </summary>
        public OrderKey result
        {
            // Assigning result replaces the whole OrderKey, so code still holding the old instance
            // does not see the new values.
            set
            {
                _result = value;
            }
            get
            {
                return _result;
            }
        }
        /// <summary>
        /// This field is created up front, so result is non-null unless a caller assigns null.
        /// </summary>
        private OrderKey _result = new OrderKey();
    }

    /// <summary>
    /// Every property is a get/set over a backing field with a default. The flag-like members are
    /// strings with fixed starting codes: onOff and ticketUserType start at "0", interationPayAll
    /// at "1", and bankNo at "00".
    /// </summary>
    public class OrderKey
    {
        
        /// <summary>
        /// 多轮支付标志位
        /// </summary>
        public string evmetorPayId
        {
            // evmetorPayId starts empty; PayModel carries a property of the same name, and values
            // pass between them only by explicit assignment.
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
        /// 红包
        /// </summary>
        public List<redPacketInfo> redPacketInfo
        {
            // Assigning the list replaces the reference; earlier readers keep the old list, which
            // starts empty rather than null.
            set
            {
                _redPacketInfo = value;
            }
            get
            {
                return _redPacketInfo;
            }

        }

        /// <summary>
        /// 红包金额
        /// </summary>
        public double redPacketMoney
        {
            // The backing field is initialized with the long literal 0L, which converts implicitly
            // to the double 0.0.
            set
            {
                _redPacketMoney = value;
            }
            get
            {
                return _redPacketMoney;
            }

        }

        /// <summary>
        /// 所有多轮支付标志位
        /// </summary>
        public string interationPayAll
        {
            // This flag defaults to "1" here but to "0" in PayModel, so a value left unset differs
            // depending on which object it is read from.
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
        /// 是哪个平台上的公共卡券
        /// </summary>
        public string ticketUserType
        {
            // The backing value starts at "0"; it is stored and returned as text without
            // validation.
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
        /// onOff has no documented meaning here; it starts at "0" and is only stored and returned.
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
        /// 商店编号
        /// </summary>
        public PosTongConfigInfo posTongConfigInfo
        {
            // The returned PosTongConfigInfo holds a terminal code and a merchant code, both empty
            // until filled.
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
        /// 银联支付配置
        /// </summary>
        public UnionPayConfigInfo unionPayConfigInfo
        {
            // The UnionPay configuration starts as a new instance whose three strings are null.
            set
            {
                _unionPayConfigInfo = value;
            }
            get
            {
                return _unionPayConfigInfo;
            }
        }
        /// <summary>
        /// 下一次请求的口令
        /// </summary>
        public string accessToken
        {
            // The token starts empty and is returned as set; nothing here checks whether it is
            // still valid.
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
        /// 扫卡行请求时的银行编号
        /// </summary>
        public string bankNo
        {
            set
            {
                // The bank number starts as "00", the same default PayModel uses.
                _bankNo = value;
            }
            get
            {
                return _bankNo;
            }
        }
        /// <summary>
        /// 支付宝支付配置
        /// </summary>
        public AlipayPayConfigInfo alipayPayConfigInfo
        {
            set
            {
                // The Alipay configuration starts as a new instance; only its fPublicKey starts
                // empty, and its other strings start null.
                _alipayPayConfigInfo = value;
            }
            get
            {
                return _alipayPayConfigInfo;
            }
        }
        /// <summary>
        /// 微信配置
        /// </summary>
        public WechatPayConfigInfo wechatPayConfigInfo
        {
            set
            {
                // The WeChat configuration starts as a new instance whose four strings are all
                // null.
                _wechatPayConfigInfo = value;
            }
            get
            {
                return _wechatPayConfigInfo;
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
        /// 订单号
        /// </summary>
        public string orderNum
        {
            set
            {
                _orderNum = value;
            }
            get
            {
                return _orderNum;
            }
        }
        /// <summary>
        /// key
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
        /// 卡券集合
        /// </summary>
        public List<CouponInfo> cardTicketList
        {
            // Assigning the coupon list replaces the reference; the default is an empty list, so
            // iterating an unfilled reply yields nothing.
            set
            {
                _cardTicketList = value;
            }
            get
            {
                return _cardTicketList;
            }
        }
        /// <summary>
        /// 微信配置
        /// </summary>
        private WechatPayConfigInfo _wechatPayConfigInfo = new WechatPayConfigInfo();

        /// <summary>
        /// 支付宝支付配置
        /// </summary>
        private AlipayPayConfigInfo _alipayPayConfigInfo = new AlipayPayConfigInfo();
        /// <summary>
        /// 下一次请求的口令
        /// </summary>
        private string _accessToken = string.Empty;
        /// <summary>
        /// 扫卡行请求时的银行编号
        /// </summary>
        private string _bankNo = "00";
        /// <summary>
        /// 银联支付配置 
        /// </summary>
        private UnionPayConfigInfo _unionPayConfigInfo = new UnionPayConfigInfo();
        /// <summary>
        /// 商店编号
        /// </summary>
        private PosTongConfigInfo _posTongConfigInfo = new PosTongConfigInfo();

        /// <summary>
        /// onOff starts as the string "0" and is never interpreted here.
        /// </summary>
        private string _onOff = "0";
        /// <summary>
        /// 是哪个平台上的公共卡券
        /// </summary>
        private string _ticketUserType = "0";
        /// <summary>
        /// 所有多轮支付标志位
        /// </summary>
        private string _interationPayAll = "1";
        /// <summary>
        /// 红包
        /// </summary>
        private List<redPacketInfo> _redPacketInfo = new List<redPacketInfo>();
        /// <summary>
        /// 多轮支付标志位
        /// </summary>
        private string _evmetorPayId = string.Empty;

        /// <summary>
        /// 红包金额
        /// </summary>
        private double _redPacketMoney = 0L;
        /// <summary>
        /// 1.51对账流水号
        /// </summary>
        private string _kzPaySeq = string.Empty;
        /// <summary>
        /// key
        /// </summary>
        private string _payKey = string.Empty;
        /// <summary>
        /// 订单号
        /// </summary>
        private string _orderNum = string.Empty;
        /// <summary>
        /// 卡券集合
        /// </summary>
        private List<CouponInfo> _cardTicketList = new List<CouponInfo>();


    }

    /// <summary>
    /// 微信支付信息
    /// </summary>
    public class WechatPayConfigInfo
    {
        /// <summary>
        /// 应用id
        /// </summary>
        private string _fAppId = null;
        /// <summary>
        /// 应用id
        /// </summary>
        public string fAppId
        {
            // All WeChat fields start null, so callers reading them before they are filled must
            // handle null, not an empty string.
            get
            {
                return _fAppId;
            }

            set
            {
                _fAppId = value;
            }
        }
        /// <summary>
        /// 商户号
        /// </summary>
        private string _fMchID = null;
        /// <summary>
        /// 商户号
        /// </summary>
        public string fMchID
        {
            get
            {
                return _fMchID;
            }

            set
            {
                _fMchID = value;
            }
        }
        /// <summary>
        /// 商户密钥
        /// </summary>
        private string _fPayPassword = null;

        /// <summary>
        /// 商户密钥
        /// </summary>
        public string fPayPassword
        {
            get
            {
                return _fPayPassword;
            }

            set
            {
                _fPayPassword = value;
            }
        }
        /// <summary>
        /// 微信子商户支付配置
        /// </summary>
        private string _fSubMchId = null;
        /// <summary>
        /// 微信子商户支付配置
        /// </summary>
        public string fSubMchId
        {
            get
            {
                return _fSubMchId;
            }

            set
            {
                _fSubMchId = value;
            }
        }
    }

    /// <summary>
    /// 支付宝支付
    /// </summary>
    public class AlipayPayConfigInfo
    {
        /// <summary>
        /// 支付宝公钥
        /// </summary>
        private string _fPublicKey = string.Empty;
        /// <summary>
        /// _fPId and _fAppId have no initializer and read null until set.
        /// </summary>
        private string _fPId;
        private string _fAppId;
        /// <summary>
        /// 支付宝公钥
        /// </summary>
        public string fPublicKey
        {
            get
            {
                return _fPublicKey;
            }

            set
            {
                _fPublicKey = value;
            }
        }

        public string fPId
        {
            get
            {
                return _fPId;
            }

            set
            {
                _fPId = value;
            }
        }

        public string fAppId
        {
            get
            {
                return _fAppId;
            }

            set
            {
                _fAppId = value;
            }
        }

        /// <summary>
        /// alipay_public_key is stored separately from fPublicKey; setting one leaves the other
        /// unchanged.
        /// </summary>
        public string alipay_public_key
        {
            get
            {
                return _alipay_public_key;
            }

            set
            {
                _alipay_public_key = value;
            }
        }

        /// <summary>
        /// This field starts null until assigned.
        /// </summary>
        private string _alipay_public_key;
    }

    /// <summary>
    /// Holds three UnionPay strings: app id, app key and token.
    /// </summary>
    public class UnionPayConfigInfo
    {
        /// <summary>
        /// The three backing fields start null and nothing here checks their values.
        /// </summary>
        private string _F_APP_ID;
        private string _F_APP_KEY;
        private string _F_TOKEN;

        public string F_APP_ID
        {
            get
            {
                return _F_APP_ID;
            }

            set
            {
                _F_APP_ID = value;
            }
        }

        public string F_APP_KEY
        {
            get
            {
                return _F_APP_KEY;
            }

            set
            {
                _F_APP_KEY = value;
            }
        }

        public string F_TOKEN
        {
            get
            {
                return _F_TOKEN;
            }

            set
            {
                _F_TOKEN = value;
            }
        }
    }
}
