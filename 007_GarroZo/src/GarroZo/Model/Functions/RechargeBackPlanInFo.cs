/*
 * Carries the data sent back for a recharge rollback: the original order number, the shop, clerk
 * and customer details, recharge amounts and times, points values and the operator. It only holds
 * values, and each property reads and writes its own backing field with no checks. The string
 * fields for order number, market name, user name, build time and shop name have no initializer
 * and start as null. The other string fields start as empty strings and the numeric ones at zero,
 * so code reading an unfilled instance must handle both null and empty.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 充值回退回传实体类
    /// </summary>
    public class RechargeBackPlanInFo
    {

        private string _fOrderNumber;

        /// <summary>
        /// 充值订单号
        /// </summary>
        public new string fOrderNumber
        {
            get { return _fOrderNumber; }
            set { _fOrderNumber = value; }
        }
        private string _fMarketName;

        /// <summary>
        /// 原门店名称
        /// </summary>
        public new string fMarketName
        {
            get { return _fMarketName; }
            set { _fMarketName = value; }
        }
        private string _fUserName;

        /// <summary>
        /// 店员名字
        /// </summary>
        public new string fUserName
        {
            get { return _fUserName; }
            set { _fUserName = value; }
        }
        /// <summary>
        /// The recharge amount and the received amount are doubles, while fMoney and fRewardValue
        /// below are longs. Amounts from this class therefore mix floating-point and whole-number
        /// values, and comparing or summing them needs a conversion and may pick up floating-point
        /// rounding.
        /// </summary>
        private double _fRechargeMoney;

        /// <summary>
        /// 充值金额
        /// </summary>
        public new double fRechargeMoney
        {
            get { return _fRechargeMoney; }
            set { _fRechargeMoney = value; }
        }
        /// <summary>
        /// Kept apart from fRechargeMoney, so the recharged amount and the amount actually received
        /// are stored as two independent values.
        /// </summary>
        private double _fRechargeMarketMoney;

        /// <summary>
        /// 实收金额
        /// </summary>
        public new double fRechargeMarketMoney
        {
            get { return _fRechargeMarketMoney; }
            set { _fRechargeMarketMoney = value; }
        }
        private string _fBuildTime;

        /// <summary>
        /// 创建时间
        /// </summary>
        public new string fBuildTime
        {
            get { return _fBuildTime; }
            set { _fBuildTime = value; }
        }

        /// <summary>
        /// Like the first six fields, and unlike the later string fields, this one has no
        /// initializer, so it stays null until it is set.
        /// </summary>
        private string _fShopName;

        /// <summary>
        /// 原门店编号
        /// </summary>
        public string fShopName
        {
            get { return _fShopName; }
            set { _fShopName = value; }
        }

        string _fCusName = string.Empty;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string fCusName
        {
            get { return _fCusName; }
            set { _fCusName = value; }
        }

        string _fCusCode = string.Empty;

        /// <summary>
        /// 客户编码
        /// </summary>
        public string fCusCode
        {
            get { return _fCusCode; }
            set { _fCusCode = value; }
        }

        string _fCusPhone = string.Empty;

        /// <summary>
        /// 客户手机
        /// </summary>
        public string fCusPhone
        {
            get { return _fCusPhone; }
            set { _fCusPhone = value; }
        }

        /// <summary>
        /// Documented as a points value. It pairs with fRewardValue, the points after recharge, and
        /// both are longs that start at 0.
        /// </summary>
        long _fMoney = 0;

        /// <summary>
        /// 积分值
        /// </summary>
        public long fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }

        string _fId = string.Empty;

        /// <summary>
        /// 充值记录Id
        /// </summary>
        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }

        string _fRechargeTime = string.Empty;

        /// <summary>
        /// 充值时间
        /// </summary>
        public string fRechargeTime
        {
            get { return _fRechargeTime; }
            set { _fRechargeTime = value; }
        }

        string _fOperatorId = string.Empty;

        /// <summary>
        /// 操作员Id
        /// </summary>
        public string fOperatorId
        {
            get { return _fOperatorId; }
            set { _fOperatorId = value; }
        }

        long _fRewardValue = 0;

        /// <summary>
        /// 充值后积分
        /// </summary>
        public long fRewardValue
        {
            get { return _fRewardValue; }
            set { _fRewardValue = value; }
        }

        string _fAssistantCode = string.Empty;

        /// <summary>
        /// 店员编码
        /// </summary>
        public string fAssistantCode
        {
            get { return _fAssistantCode; }
            set { _fAssistantCode = value; }
        }
        string _fAssistantName = string.Empty;
		
        /// <summary>
        /// 店员名称
        /// </summary>
        public string fAssistantName
        {
            get { return _fAssistantName; }
            set { _fAssistantName = value; }
        }
        /// <summary>
        /// Kept separate from fAssistantName and fUserName. Nothing in the class links these name
        /// fields, so setting one leaves the others unchanged.
        /// </summary>
        string _fAssistant = string.Empty;
        
        /// <summary>
        /// 执行人
        /// </summary>
        public string fAssistant
        {
            get { return _fAssistant; }
            set { _fAssistant = value; }
        }
    }
}
