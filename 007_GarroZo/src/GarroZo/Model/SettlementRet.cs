/*
 * Data shapes for a settlement reply: SettlementRet is the envelope, with retCode, msg and
 * logicCode plus a SettlementRetInfo result that holds payment lines, print lines, item counts and
 * money amounts. Every string property starts as string.Empty, every list as a new empty list and
 * every number as 0, and the nested result is created eagerly, so a newly built object can be read
 * without null checks until a setter stores null. Amounts are split between double properties and
 * string ones such as totalGoodsMoney and oddChange, so callers must parse the string forms
 * themselves.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// Same envelope shape as WeChatMarketInfoRet; only the type of result differs.
    /// </summary>
    public class SettlementRet
    {
        private string _retCode = string.Empty;
        /// <summary>
        /// 返回码
        /// </summary>
        public string retCode
        {
            get { return _retCode; }
            set { _retCode = value; }
        }
        private string _msg = string.Empty;
        /// <summary>
        /// 描述信息
        /// </summary>
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        /// <summary>
        /// Created up front so that a path such as result.payList works on a fresh instance;
        /// assigning null through the setter removes that guarantee.
        /// </summary>
        private SettlementRetInfo _result = new SettlementRetInfo();
        public SettlementRetInfo result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _logicCode = string.Empty;
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
    }

    /// <summary>
    /// Every member is an independent get/set pair with no validation, so any value, including a
    /// negative amount or a null string or list, is stored exactly as given.
    /// </summary>
    public class SettlementRetInfo
    {
        /// <summary>
        /// payToTicketInfo and payList are separate lists; nothing here keeps their counts or
        /// contents in step.
        /// </summary>
        private List<PayPrintTicketBean> _payToTicketInfo = new List<PayPrintTicketBean>();
        /// <summary>
        /// 支付信息
        /// </summary>
        public List<PayPrintTicketBean> payToTicketInfo
        {
            get { return _payToTicketInfo; }
            set { _payToTicketInfo = value; }
        }
        private List<PayTypeInfo> _payList = new List<PayTypeInfo>();
        /// <summary>
        /// 支付信息list
        /// </summary>
        public List<PayTypeInfo> payList
        {
            get { return _payList; }
            set { _payList = value; }
        }
        private string _name = string.Empty;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _oddChange = string.Empty;
        /// <summary>
        /// 扣掉之后应该展示的额度
        /// </summary>
        public string oddChange
        {
            get { return _oddChange; }
            set { _oddChange = value; }
        }
        private string _kzPaySeq = string.Empty;
        public string kzPaySeq
        {
            get { return _kzPaySeq; }
            set { _kzPaySeq = value; }
        }
        private string _payKey = string.Empty;

        public string payKey
        {
            get { return _payKey; }
            set { _payKey = value; }
        }
        /// <summary>
        /// A double that is separate from payMoney further down; setting one does not change the
        /// other.
        /// </summary>
        private double _kzPayMoney;

        public double kzPayMoney
        {
            get { return _kzPayMoney; }
            set { _kzPayMoney = value; }
        }
        private List<ItemAccountCount> _itemAccountCountList = new List<ItemAccountCount>();

        public List<ItemAccountCount> itemAccountCountList
        {
            get { return _itemAccountCountList; }
            set { _itemAccountCountList = value; }
        }
        private string _orderNum = string.Empty;

        public string orderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }
        private string _operId = string.Empty;

        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }
        private string _cusCode = string.Empty;

        public string cusCode
        {
            get { return _cusCode; }
            set { _cusCode = value; }
        }
        private string _phone = string.Empty;

        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        private string _time = string.Empty;

        public string time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// totalItemCount is a long, while totalGoodsCount and totalGoodsMoney are strings, so
        /// counts and totals cannot be combined without parsing.
        /// </summary>
        private long _totalItemCount = 0;

        public long totalItemCount
        {
            get { return _totalItemCount; }
            set { _totalItemCount = value; }
        }
        private string _totalGoodsCount = string.Empty;

        public string totalGoodsCount
        {
            get { return _totalGoodsCount; }
            set { _totalGoodsCount = value; }
        }
        private string _totalGoodsMoney = string.Empty;

        public string totalGoodsMoney
        {
            get { return _totalGoodsMoney; }
            set { _totalGoodsMoney = value; }
        }
        private string _uuId = string.Empty;

        public string uuId
        {
            get { return _uuId; }
            set { _uuId = value; }
        }
        /// <summary>
        /// moneyBefore, rechargeMoney and moneyAfter are binary doubles, so amounts such as 0.1 are
        /// not exact, and sums should be rounded before they are compared or printed.
        /// </summary>
        private double _moneyBefore = 0;

        public double moneyBefore
        {
            get { return _moneyBefore; }
            set { _moneyBefore = value; }
        }
        private double _rechargeMoney = 0;

        public double rechargeMoney
        {
            get { return _rechargeMoney; }
            set { _rechargeMoney = value; }
        }
        private double _moneyAfter = 0;

        public double moneyAfter
        {
            get { return _moneyAfter; }
            set { _moneyAfter = value; }
        }
        private double _payMoney = 0;

        public double payMoney
        {
            get { return _payMoney; }
            set { _payMoney = value; }
        }
        private string _marketName = string.Empty;

        public string marketName
        {
            get { return _marketName; }
            set { _marketName = value; }
        }
        private string _paySeq = string.Empty;
        /// <summary>
        /// 流水号
        /// </summary>
        public string paySeq
        {
            get { return _paySeq; }
            set { _paySeq = value; }
        }
        private double _giveMoney = 0;
        /// <summary>
        /// 消费后赠送
        /// </summary>
        public double giveMoney
        {
            get { return _giveMoney; }
            set { _giveMoney = value; }
        }
        private string _operName = string.Empty;

        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }
    }
}
