/*
 * One package record from the package query. It holds display fields (name, face value, count,
 * validity, state, type, price) together with merchant, shop and operator identity plus keyt.
 * Every member except fPackageTotalMoney is a string defaulting to "", and the price is a long
 * starting at 0. Coded fields such as fUseType, fState and fPackageType are stored as raw strings,
 * so comparisons must use the codes from the doc comments.
 */
namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 套餐查询返回实体
    /// </summary>
    public class QueryCusPackageDetailsInfoRetDetail
    {
        /// <summary>
        /// fMainId identifies the record, but the class does not enforce uniqueness.
        /// </summary>
        private string _fMainId = string.Empty;
        /// <summary>
        /// 记录ID
        /// </summary>
        public string fMainId
        {
            get { return _fMainId; }
            set { _fMainId = value; }
        }

        private string _fGoodName = string.Empty;
        /// <summary>
        /// 项目名称
        /// </summary>
        public string fGoodName
        {
            get { return _fGoodName; }
            set { _fGoodName = value; }
        }

        /// <summary>
        /// The face value and the count are kept as text. Which one applies is signalled by
        /// fUseType: "0" for amount and "1" for count.
        /// </summary>
        private string _fShowValue = string.Empty;
        /// <summary>
        /// 面值
        /// </summary>
        public string fShowValue
        {
            get { return _fShowValue; }
            set { _fShowValue = value; }
        }

        private string _fShowTime = string.Empty;
        /// <summary>
        /// 次数
        /// </summary>
        public string fShowTime
        {
            get { return _fShowTime; }
            set { _fShowTime = value; }
        }

        /// <summary>
        /// 计费类型 0--金额 1--次数
        /// </summary>
        private string _fUseType = string.Empty;
        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }

        /// <summary>
        /// 充值标识 0--会员卡号 1--扫码标识
        /// </summary>
        private string _fScanCode = string.Empty;
        /// <summary>
        /// An unset fScanCode is "", so equality tests against "0" or "1" both fail until it is
        /// set.
        /// </summary>
        public string fScanCode
        {
            get { return _fScanCode; }
            set { _fScanCode = value; }
        }

        /// <summary>
        /// An auto-property initialized to "", the same shape as shopUniqueId on MultipleCard.
        /// </summary>
        public string shopUniqueId { get; set; } = "";

        private string _fCardCode = string.Empty;
        /// <summary>
        /// 卡号/手机号
        /// </summary>
        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }

        private string _fPackageName = string.Empty;
        /// <summary>
        /// 套餐名称
        /// </summary>
        public string fPackageName
        {
            get { return _fPackageName; }
            set { _fPackageName = value; }
        }

        /// <summary>
        /// fEffectTime is free text; this class does no date parsing or expiry check.
        /// </summary>
        private string _fEffectTime = string.Empty;
        /// <summary>
        /// 有效日期
        /// </summary>
        public string fEffectTime
        {
            get { return _fEffectTime; }
            set { _fEffectTime = value; }
        }

        private string _fState = string.Empty;
        /// <summary>
        /// 套餐状态 0--未开启 1--已开启 2--已过期
        /// </summary>
        public string fState
        {
            get { return _fState; }
            set { _fState = value; }
        }

        /// <summary>
        /// The codes are strings, so "9" and "2" must be compared as text, not as numbers.
        /// </summary>
        private string _fPackageType = string.Empty;
        /// <summary>
        /// 类型 9--套卡 2--套餐
        /// </summary>
        public string fPackageType
        {
            get { return _fPackageType; }
            set { _fPackageType = value; }
        }

        /// <summary>
        /// The price is held as a long defaulting to 0, unlike the text face value in fShowValue.
        /// </summary>
        private long _fPackageTotalMoney = 0;
        /// <summary>
        /// 套餐价格
        /// </summary>
        public long fPackageTotalMoney
        {
            get { return _fPackageTotalMoney; }
            set { _fPackageTotalMoney = value; }
        }

        /// <summary>
        /// 商户编号
        /// </summary>
        private string _merchantId = string.Empty;
        /// <summary>
        /// merchantId, shopId, operId, operName and keyt match the identity members of MultipleCard
        /// in both name and type.
        /// </summary>
        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }

        /// <summary>
        /// 门店内码
        /// </summary>
        private string _shopId = string.Empty;
        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        /// <summary>
        /// 服务员工ID
        /// </summary>
        private string _operId = string.Empty;
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        /// <summary>
        /// 服务员工姓名
        /// </summary>
        private string _operName = string.Empty;
        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        /// <summary>
        /// 加盐
        /// </summary>
        private string _keyt = string.Empty;
        /// <summary>
        /// Passed through unchanged; no salting happens in this class.
        /// </summary>
        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }
    }
}
