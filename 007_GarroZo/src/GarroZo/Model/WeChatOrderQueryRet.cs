/*
 * Plain data holders for payment-related replies and one print request; there is no logic, and
 * each property only reads or writes its backing field. WeChatOrderQueryRet and CompletionRet
 * share the retCode, msg and logicCode envelope and differ in their result: a WeChatOrderStatus
 * with a pay key, or a CompletionRetInfo. CompletionRetInfo in turn holds ticket lines
 * (PayPrintTicketBean) and per-method payment results (CompletionRetDetailInfo). PrintdeskSend
 * names a room for printing, PrintdeskResult answers with status and a printer address, and
 * RepairChangeCardRet carries status only. Outside PayPrintTicketBean, the fields start as empty
 * strings, "0", zero, false or empty lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// The backing field _logicCode is declared at the bottom of the class. Declaration order
    /// within a class does not matter in C#, so the field is already an empty string before this
    /// property is first read.
    /// </summary>
    public class WeChatOrderQueryRet
    {
        /// <summary>
        /// 交易返回码  0为成功
        /// </summary>
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        private string _retCode = string.Empty;
        public string retCode { get { return _retCode; } set { _retCode = value; } }
        /// <summary>
        /// 错误信息
        /// </summary>
        private string _msg = string.Empty;
        public string msg { get { return _msg; } set { _msg = value; } }
        /// <summary>
        /// 返回数据
        /// </summary>
        private WeChatOrderStatus _result = new WeChatOrderStatus();
        /// <summary>
        /// Pre-created, so result.payKey reads as an empty string even when no result was filled
        /// in.
        /// </summary>
        public WeChatOrderStatus result { get { return _result; } set { _result = value; } }
        private string _logicCode = string.Empty;
    }
    /// <summary>
    /// Has its own retCode, separate from the one on WeChatOrderQueryRet. Nothing here keeps the
    /// inner and outer codes in step, so each must be set and checked on its own.
    /// </summary>
    public class WeChatOrderStatus
    {
        private string _retCode = string.Empty;
        private string _payKey = string.Empty;
        public string retCode { get { return _retCode; } set { _retCode = value; } } 
        /// <summary>
        /// 微信支付唯一KEY
        /// </summary>
        public string payKey { get { return _payKey; } set { _payKey = value; } }
    }
    /// <summary>
    /// Same envelope as WeChatOrderQueryRet, but the payload is the full completion data used for
    /// receipts and payment results.
    /// </summary>
    public class CompletionRet
    {
        private string _retCode = string.Empty;
        public string retCode { get { return _retCode; } set { _retCode = value; } }
        /// <summary>
        /// 错误信息
        /// </summary>
        private string _msg = string.Empty;
        public string msg { get { return _msg; } set { _msg = value; } }
        private string _logicCode = string.Empty;
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        /// <summary>
        /// Starts as an empty CompletionRetInfo, so its lists and totals can be read without null
        /// checks.
        /// </summary>
        private CompletionRetInfo _result = new CompletionRetInfo();
        public CompletionRetInfo result { get { return _result; } set { _result = value; } }      
    }
    /// <summary>
    /// One receipt line. Every value, including amounts and points, is a string, so any arithmetic
    /// needs parsing by the caller. Eight fields have no initializer and read as null until set,
    /// while the package name code starts empty and both money fields start at "0". A fresh bean
    /// therefore shows a fee of "0" but a null card number.
    /// </summary>
    public class PayPrintTicketBean
    {
        private string _fPayType;
        /// <summary>
        /// 卡号条形码
        /// </summary>
        private string _fCardCode;
        /// <summary>
        /// 卡号
        /// </summary>
        private string _fCardNo;
        /// <summary>
        /// 本次积分
        /// </summary>
        private string _fPayIntegral;
        /// <summary>
        /// 所属套餐
        /// </summary>
        private string _fPayName;
        /// <summary>
        /// 交易前余额
        /// </summary>
        private string _fBeforeFee;
        /// <summary>
        /// 交易前积分
        /// </summary>
        private string _fBeforeIntegral;
        /// <summary>
        /// 小票名字
        /// </summary>
        private string _fTicketName;
        /// <summary>
        /// Unlike the neighbouring fields, this one starts empty rather than null.
        /// </summary>
        private string _fPackageNameCode = string.Empty;
        /// <summary>
        /// 交易后余额
        /// </summary>
        private string _fAftMoney = "0";
        /// <summary>
        /// 交易金额
        /// </summary>
        private string _fFee = "0";
        /// <summary>
        /// 交易类型
        /// </summary>
        public string fPayType { get { return _fPayType; } set { _fPayType = value; } }
        /// <summary>
        /// 卡号条形码
        /// </summary>
        public string fCardCode { get { return _fCardCode; } set { _fCardCode = value; } }
        /// <summary>
        /// 套餐名称
        /// </summary>
        public string fPackageNameCode { get { return _fPackageNameCode; } set { _fPackageNameCode = value; } }
        /// <summary>
        /// 交易后余额
        /// </summary>
        public string fAftMoney { get { return _fAftMoney; } set { _fAftMoney = value; } }
        /// <summary>
        /// 交易金额
        /// </summary>
        public string fFee { get { return _fFee; } set { _fFee = value; } }
        /// <summary>
        /// 卡号
        /// </summary>
        public string fCardNo { get { return _fCardNo; } set { _fCardNo = value; } }
        /// <summary>
        /// 本次积分
        /// </summary>
        public string fPayIntegral { get { return _fPayIntegral; } set { _fPayIntegral = value; } }
        /// <summary>
        /// 所属套餐
        /// </summary>
        public string fPayName { get { return _fPayName; } set { _fPayName = value; } }
        /// <summary>
        /// 交易前余额
        /// </summary>
        public string fBeforeFee { get { return _fBeforeFee; } set { _fBeforeFee = value; } }
        /// <summary>
        /// 交易前积分
        /// </summary>
        public string fBeforeIntegral { get { return _fBeforeIntegral; } set { _fBeforeIntegral = value; } }
        /// <summary>
        /// 小票名字
        /// </summary>
        public string fTicketName { get { return _fTicketName; } set { _fTicketName = value; } }
    }
    /// <summary>
    /// Combines three groups of data: business-circle totals (the kz fields), member details, and
    /// this store's own payment record. The circle totals are strings defaulting to "0", while the
    /// offline gift amount and the per-method amounts below are doubles. A consumer must therefore
    /// treat them with different parsing rules.
    /// </summary>
    public class CompletionRetInfo
    {
        /// <summary>
        /// 小票数据
        /// </summary>
        private List<PayPrintTicketBean> _payToTicketInfo = new List<PayPrintTicketBean>();
        /// <summary>
        /// One PayPrintTicketBean per receipt line. It is empty until filled, so a reply with no
        /// tickets gives zero lines rather than null.
        /// </summary>
        public List<PayPrintTicketBean> payToTicketInfo { get { return _payToTicketInfo; } set { _payToTicketInfo = value; } }
        /// <summary>
        /// 会员姓名
        /// </summary>
        private string _memberName = String.Empty;
        public string memberName { get { return _memberName; } set { _memberName = value; } }
        /// <summary>
        /// 门店名称
        /// </summary>
        private string _shopName = string.Empty;
        /// <summary>
        /// 交易类型
        /// </summary>
        private string _operFlg = string.Empty;
        public string operFlg { get { return _operFlg; } set { _operFlg = value; } }
        /// <summary>
        /// 商圈共计抵扣金额
        /// </summary>
        private string _kzDiscountMoney = "0";
        public string kzDiscountMoney { get { return _kzDiscountMoney; } set { _kzDiscountMoney = value; } }
        /// <summary>
        /// 商圈共计消费金额
        /// </summary>
        private string _kzPayMoney = "0";
        public string kzPayMoney { get { return _kzPayMoney; } set { _kzPayMoney = value; } }
        #region 下面是本门店的支付信息
        /// <summary>
        /// 是否是离线支付
        /// </summary>
        private bool _offLine = false;
        /// <summary>
        /// Defaults to false, so a reply that never sets it counts as an online payment.
        /// </summary>
        public bool offLine { get { return _offLine; } set { _offLine = value; } }
        /// <summary>
        /// 离线交易赠送的金额
        /// </summary>
        private double _giveMoney = 0;
        /// <summary>
        /// Stays 0 unless set, which a consumer cannot tell apart from an offline trade that gave
        /// nothing.
        /// </summary>
        public double giveMoney { get { return _giveMoney; } set { _giveMoney = value; } }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string shopName { get { return _shopName; } set { _shopName = value; } }
        /// <summary>
        /// 流水单号
        /// </summary>
        private string _paySeq = string.Empty;
        public string paySeq { get { return _paySeq; } set { _paySeq = value; } }
        /// <summary>
        /// 商圈流水单号
        /// </summary>
        private string _kzPaySeq = string.Empty;
        /// <summary>
        /// Kept separate from paySeq. A single trade can carry both the store's serial number and
        /// the business circle's serial number, and each is read independently.
        /// </summary>
        public string kzPaySeq { get { return _kzPaySeq; } set { _kzPaySeq = value; } }
        /// <summary>
        /// 操作员
        /// </summary>
        private string _fOperId = string.Empty;
        public string fOperId { get { return _fOperId; } set { _fOperId = value; } }
        /// <summary>
        /// 交易时间
        /// </summary>
        private string _operTime = string.Empty;
        /// <summary>
        /// Held as an unparsed string; no date format is applied or checked here.
        /// </summary>
        public string operTime { get { return _operTime; } set { _operTime = value; } }
        /// <summary>
        /// 会员编码
        /// </summary>
        private string _memberId = string.Empty;
        public string memberId { get { return _memberId; } set { _memberId = value; } }
        /// <summary>
        /// 会员手机号
        /// </summary>
        private string _myPhone = string.Empty;
        public string myPhone { get { return _myPhone; } set { _myPhone = value; } }
        /// <summary>
        /// 本次积分
        /// </summary>
        private string _thisTimeIntegral = string.Empty;
        public string thisTimeIntegral { get { return _thisTimeIntegral; } set { _thisTimeIntegral = value; } }
        /// <summary>
        /// 累计积分
        /// </summary>
        private string _totalIntegral = string.Empty;
        /// <summary>
        /// Both point fields are strings that start empty rather than "0". An unset total therefore
        /// shows blank, while unset circle amounts show "0".
        /// </summary>
        public string totalIntegral { get { return _totalIntegral; } set { _totalIntegral = value; } }
        /// <summary>
        /// 支付结果
        /// </summary>
        private List<CompletionRetDetailInfo> _usePayResultList = new List<CompletionRetDetailInfo>();
        /// <summary>
        /// One CompletionRetDetailInfo per payment method used in the trade. The list starts empty.
        /// </summary>
        public List<CompletionRetDetailInfo> usePayResultList { get { return _usePayResultList; } set { _usePayResultList = value; } }
        #endregion
    }
    /// <summary>
    /// One payment method's outcome. remainMoney and payMoney are independent doubles that nothing
    /// here relates to each other. A payment of 30 from a balance of 100 gives a remainder of 70
    /// only if the sender sets 70 itself.
    /// </summary>
    public class CompletionRetDetailInfo
    {
        private string _code = string.Empty;
        /// <summary>
        /// 支付码 
        /// </summary>
        public string code { get { return _code; } set { _code = value; } }
        /// <summary>
        /// 支付后余额
        /// </summary>
        private double _remainMoney = 0;
        public double remainMoney { get { return _remainMoney; } set { _remainMoney = value; } }
        /// <summary>
        /// 支付金额
        /// </summary>
        private double _payMoney = 0;
        public double payMoney { get { return _payMoney; } set { _payMoney = value; } }
        /// <summary>
        /// 支付类别
        /// </summary>
        private string _payType = string.Empty;
        public string payType { get { return _payType; } set { _payType = value; } }
        /// <summary>
        /// 卡号 仅限于次卡
        /// </summary>
        private string _cardCode = string.Empty;
        /// <summary>
        /// Stays an empty string for payment types that have no card.
        /// </summary>
        public string cardCode { get { return _cardCode; } set { _cardCode = value; } }
        /// <summary>
        /// 套餐名 仅限于次卡
        /// </summary>
        private string _payName = string.Empty;
        public string payName { get { return _payName; } set { _payName = value; } }
    }
    /// <summary>
    /// Request body for a room print. The public property name shopUniqueId differs from its
    /// backing field _fShopCode, so code reading the object by property name sees shopUniqueId.
    /// </summary>
    public class PrintdeskSend
    {
        private string _fShopCode = string.Empty;
        /// <summary>
        /// 串号
        /// </summary>
        private string _cusCode = string.Empty;
        public string cusCode { get { return _cusCode; } set { _cusCode = value; } }
        /// <summary>
        /// 类型 1为吧台 空位随叫  2为快捷项目
        /// </summary>
        private string _cusType = string.Empty;
        /// <summary>
        /// Kept as a string with no checks, so the type values must be passed as the text "1" or
        /// "2", and any other text passes through unchanged.
        /// </summary>
        public string cusType { get { return _cusType; } set { _cusType = value; } }
        /// <summary>
        /// 包间名称
        /// </summary>
        private string _deskName = string.Empty;
        public string deskName { get { return _deskName; } set { _deskName = value; } }
        public string shopUniqueId { get { return _fShopCode; } set { _fShopCode = value; } }
    }
    /// <summary>
    /// Uses the same resultCode, logicCode and resultMsg trio as the package query reply, plus the
    /// printer address the caller should print to.
    /// </summary>
    public class PrintdeskResult
    {
        private string _resultCode = string.Empty;
        /// <summary>
        /// 交易返回码(根据行业及第三方规范制定，如果返回码不为OK，reault将忽略，无需解析) 
        /// System、NetSuccess、DataSuccess
        /// </summary>
        private string _logicCode = string.Empty;
        public string resultCode { get { return _resultCode; } set { _resultCode = value; } }
        /// <summary>
        /// 交易参考号
        /// </summary>
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        /// <summary>
        /// 交易信息
        /// </summary>
        private string _resultMsg = string.Empty;
        public string resultMsg { get { return _resultMsg; } set { _resultMsg = value; } }
        /// <summary>
        /// 小票务器IP
        /// </summary>
        private string _erPrinter = string.Empty;
        /// <summary>
        /// An opaque string with no address format checks. It starts empty, so a reply without a
        /// printer gives an empty string rather than null.
        /// </summary>
        public string erPrinter { get { return _erPrinter; } set { _erPrinter = value; } }
    }
    /// <summary>
    /// Status-only reply using the same three strings as PrintdeskResult. There is no payload, so
    /// the resultCode and resultMsg carry the whole outcome.
    /// </summary>
    public class RepairChangeCardRet
    {
        private string _resultCode = string.Empty;
        /// <summary>
        /// 交易返回码(根据行业及第三方规范制定，如果返回码不为OK，reault将忽略，无需解析) 
        /// System、NetSuccess、DataSuccess
        /// </summary>
        private string _logicCode = string.Empty;
        public string resultCode { get { return _resultCode; } set { _resultCode = value; } }
        /// <summary>
        /// 交易参考号
        /// </summary>
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        /// <summary>
        /// 交易信息
        /// </summary>
        private string _resultMsg = string.Empty;
        public string resultMsg { get { return _resultMsg; } set { _resultMsg = value; } }
    }
}
