/*
 * Plain data holders for coupon and payment-method lookups. CouponRet wraps a result code, message
 * and business code around a list of CouponInfo entries. Each CouponInfo describes one payment
 * source and builds its own display label from its type code. SuperDetailInfo is a separate flat
 * record of one card usage line keyed by a goods code. Every member is a get/set property over a
 * private field with no validation; most strings start empty and lists and nested objects start as
 * fresh instances, so a new object can be read without null checks except where noted.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// 优惠券查询model
    /// </summary>
    public class CouponRet
    {
        /// <summary>
        /// Every field of this result envelope has a non-null default, so an instance read before
        /// any data is assigned reports empty codes and an empty result list, not null.
        /// </summary>
        private string _retCode = string.Empty;
        /// <summary>
        /// 结果码
        /// </summary>
        public string retCode{
            get { return _retCode; }
            set { _retCode = value; }
         }
        private string _msg = string.Empty;
        /// <summary>
        /// 结果消息
        /// </summary>
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// Starts as an empty list owned by this instance. The setter replaces the list reference
        /// rather than copying entries, so a caller holding the old list will not see the new
        /// entries.
        /// </summary>
        private List<CouponInfo> _result = new List<CouponInfo>();
        /// <summary>
        /// 结果数据
        /// </summary>
        public List<CouponInfo> result
        {
            get { return _result; }
            set { _result = value; }
        }

        private string _logicCode = string.Empty;  //业务码
        /// <summary>
        /// 业务码
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
    }

    /// <summary>
    /// 查询，统一便于业务处理
    /// </summary>
    public class CouponInfo
    {
        /// <summary>
        /// String fields default to empty except useType, kzPaySeq and packageType, which have no
        /// initializer and start as null; numeric fields start at 0.
        /// </summary>
        private string _code = string.Empty;    //代金券code
        /// <summary>
        /// 优惠券编码（优惠券传券编码，卡、积分传卡号）
        /// </summary>
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _darkCode = string.Empty;//代金券暗码
        /// <summary>
        /// 暗码
        /// </summary>
        public string darkCode
        {
            get { return _darkCode; }
            set { _darkCode = value; }
        }

        private string  _cardCode = string.Empty;//卡号
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardCode
        {
            get { return _cardCode; }
            set { _cardCode = value; }
        }

        /// <summary>
        /// DisplayName prints this with the default double.ToString(), which follows the current
        /// culture, so 12.5 can appear as "12,5" where a comma is the decimal separator.
        /// </summary>
        private double _payMoney = 0;
        /// <summary>
        /// 已付款金额
        /// </summary>
        public double payMoney
        {
            get { return _payMoney; }
            set { _payMoney = value; }
        }

        private double _remainMoney = 0;
        /// <summary>
        /// 账户余额（积分，账户金额传）
        /// </summary>
        public double remainMoney
        {
            get { return _remainMoney; }
            set { _remainMoney = value; }
        }

        /// <summary>
        /// Read by DisplayName for type "7", and for type "12" when payMoney is 0, and printed as
        /// is inside the parentheses: 8.5 gives "(8.5)折".
        /// </summary>
        private double _discount = 0;  //折扣
        /// <summary>
        /// 折扣
        /// </summary>
        public double discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// DisplayName switches on this value using exact, case-sensitive string equality, so a
        /// code with extra spaces or padding falls through to the plain-name branch. The PayType
        /// property further down reads and writes this same field.
        /// </summary>
        private string _payType = string.Empty; //优惠劵类型
        /// <summary>
        /// 付款方式
        /// </summary>
        public string payType
        {
            get { return _payType; }
            set { _payType = value; }
        }

        private string _payName = string.Empty;
        /// <summary>
        /// 名称
        /// </summary>
        public string payName
        {
            get { return _payName; }
            set { _payName = value; }
        }

        private string _payKey = string.Empty;
        /// <summary>
        /// 支付键值
        /// </summary>
        public string payKey
        {
            get { return _payKey; }
            set { _payKey = value; }
        }

        private int _currentUse = 0;
        /// <summary>
        /// 当前适用
        /// </summary>
        public int currentUse
        {
            get { return _currentUse; }
            set { _currentUse = value; }
        }

        /// <summary>
        /// Each CouponInfo creates its own MemberInfo up front, so memberInfo is non-null until a
        /// caller assigns null.
        /// </summary>
        private MemberInfo _memberInfo = new MemberInfo();
        /// <summary>
        /// 会员信息
        /// </summary>
        public MemberInfo memberInfo
        {
            get { return _memberInfo; }
            set { _memberInfo = value; }
        }

        private string _PayType = string.Empty;


        /// <summary>
        /// Builds the label from payType. Codes 1, 2, 3 and 5 give a bracketed tag, payName and the
        /// amount in yuan. Code 7 gives the discount followed by 折. Code 12 gives the amount, or
        /// the discount when payMoney is 0. Any other code, including empty or null, returns
        /// payName alone. Example: payType "5", payName "A", payMoney 20 gives "[代金券]A(20元)".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (this.payType == "1")
                {
                    return "[账户金额]" + this.payName + "(" + this.payMoney.ToString() + "元)";
                }
                else if (this.payType == "2")
                {
                    return "[套餐]" + this.payName + "(" + this.payMoney.ToString() + "元)";
                }
                else if (this.payType == "3")
                {
                    return "[积分]" + this.payName + "(" + this.payMoney.ToString() + "元)";
                }
                else if (this.payType == "5")
                {
                    return "[代金券]" + this.payName + "(" + this.payMoney.ToString() + "元)";
                }
                else if (this.payType == "7")
                {
                    return "[折扣券]" + this.payName + "(" + this.discount + ")折";
                }
                else if (this.payType == "12")
                {
                    // This is an exact floating-point comparison. Only a payMoney of precisely 0
                    // selects the discount form; 0.001 still prints as an amount.
                    if (this.payMoney == 0)
                    {
                        return "[套餐券]" + this.payName + "(" + this.discount + ")折";
                    }
                    else
                    {
                        return "[套餐券]" + this.payName + "(" + this.payMoney.ToString() + "元)";
                    }
                }
                else
                {
                    // Codes 4, 6, 8 to 11 and anything above 12 land here as well.
                    return this.payName;
                }
            }
        }

        /// <summary>
        /// 积分总额
        /// </summary>
        public string fTotalIntegration
        {
            get { return _fTotalIntegration; }
            set { _fTotalIntegration = value; }
        }

        /// <summary>
        /// 积分对应金额
        /// </summary>
        public string fIntegrationMoney
        {
            get { return _fIntegrationMoney; }
            set { _fIntegrationMoney = value; }
        }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string PayType
        {
            // This shares _payType with payType, so the two names always hold the same value, and
            // setting either one changes what DisplayName returns.
            get { return _payType; }
            set { _payType = value; }
        }

        /// <summary>
        /// These backing fields are declared after the properties that use them. Field initializers
        /// run no matter where they are declared, so both properties start as empty strings.
        /// </summary>
        private string _fTotalIntegration = "";
        private string _fIntegrationMoney = "";
        /// <summary>
        /// There is no initializer, so useType is null until it is set.
        /// </summary>
        private string _useType;
        /// <summary>
        /// 用途
        /// </summary>
        public string useType
        {
            get { return _useType; }
            set { _useType = value; }
        }
        /// <summary>
        /// This starts as null, like _useType.
        /// </summary>
        private string _kzPaySeq;

        /// <summary>
        /// 排序码（支付方式汇总）
        /// </summary>
        public string kzPaySeq
        {
            get { return _kzPaySeq; }
            set { _kzPaySeq = value; }
        }
        /// <summary>
        /// This is a string, not a bool, and it starts as null.
        /// </summary>
        private string _packageType;


        /// <summary>
        /// 是否为新预付卡
        /// </summary>
        public string packageType
        {
            get { return _packageType; }
            set { _packageType = value; }
        }
    }


    /// <summary>
    /// Flat record for one card usage line, tied to a goods code and carrying its own card number,
    /// hidden code and name. fMoney and payMoney are strings defaulting to "0", while fMoneyShow is
    /// a double, so any arithmetic on the string amounts needs them parsed first.
    /// </summary>
    public class SuperDetailInfo
    {
        private string _fId = string.Empty;
        private string _fSuperCardId = string.Empty;
        private string _fGoodsNum = string.Empty; //商品SPC编码
        private string _fMoney = "0";
        private double _fMoneyShow = 0; //显示金额
        private string _fUseName = string.Empty;  // 使用名称
        private string _fUseType = string.Empty;   //"积分抵钱"||充抵||自选||"满赠";

        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }

        public string fSuperCardId
        {
            get { return _fSuperCardId; }
            set { _fSuperCardId = value; }
        }

        /// <summary>
        /// 商品SPC编码
        /// </summary>
        public string fGoodsNum
        {
            get { return _fGoodsNum; }
            set { _fGoodsNum = value; }
        }

        public string fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }

        /// <summary>
        /// 显示金额
        /// </summary>
        public double fMoneyShow
        {
            get { return _fMoneyShow; }
            set { _fMoneyShow = value; }
        }

        /// <summary>
        /// 使用名称
        /// </summary>
        public string fUseName
        {
            get { return _fUseName; }
            set { _fUseName = value; }
        }

        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }

        /// 暗码
        /// </summary>
        public string fDarkCode
        {
            get { return _fDarkCode; }
            set { _fDarkCode = value; }
        }

        /// <summary>
        /// 套餐名
        /// </summary>
        public string fName
        {
            get { return _fName; }
            set { _fName = value; }
        }

        /// <summary>
        /// 付款金额
        /// </summary>
        public string payMoney
        {
            // This is a string here, but CouponInfo.payMoney is a double, so copying between the
            // two needs an explicit conversion.
            get { return _payMoney; }
            set { _payMoney = value; }
        }

       
        private string _fCardproductId = string.Empty;
        public string fCardproductId
        {
            get { return _fCardproductId; }
            set { _fCardproductId = value; }
        }

        /// <summary>
        /// These backing fields sit at the end of the class and still initialise before any
        /// property is read: empty strings, and "0" for payMoney.
        /// </summary>
        private string _fCardCode = string.Empty;//代金券code
        private string _fDarkCode = string.Empty;//代金券暗码
        private string _fName = string.Empty;//名称
        private string _payMoney = "0";
    }
}
