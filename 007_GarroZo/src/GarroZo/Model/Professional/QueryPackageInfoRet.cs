using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 查询套餐应答总数据包
    /// </summary>
    public class QueryPackageInfoRet
    {
        /// <summary>
        /// 基础应答数据
        /// </summary>
        private QueryPackageData _basePlatformResponseData = new QueryPackageData();
        /// <summary>
        /// Created up front so that basePlatformResponseData.baseMapResponse can be read without
        /// null checks. A JSON null for this key still replaces it with null.
        /// </summary>
        public QueryPackageData basePlatformResponseData { get { return _basePlatformResponseData; } set { _basePlatformResponseData = value; } }
        /// <summary>
        /// 应答结果代码
        /// </summary>
        private string _resultCode = string.Empty;
        /// <summary>
        /// This is separate from logicCode below; both are strings.
        /// </summary>
        public string resultCode { get { return _resultCode; } set { _resultCode = value; } }
        /// <summary>
        /// 响应code
        /// 
        /// 0 成功
        /// 1 当前用户不存在，请检查用户名！
        /// 4 验签错误
        /// 5 套餐数据错误
        /// 6 当前店已有相同名称套餐
        /// 7 请输入要修改套餐有效期
        /// 9 请输入订单价格
        /// 13 无门店信息
        /// 22 查询无门店信息
        /// -1 操作失败
        /// 
        /// </summary>
        private string _logicCode = string.Empty;
        /// <summary>
        /// The codes are strings, so compare against "0" or "-1", not the numbers.
        /// </summary>
        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        /// <summary>
        /// （错误或者异常信息）
        /// </summary>
        private string _resultMsg = string.Empty;
        public string resultMsg { get { return _resultMsg; } set { _resultMsg = value; } }
    }
    /// <summary>
    /// 查询套餐应答数据包
    /// </summary>
    public class QueryPackageData
    {
        /// <summary>
        /// Created up front for the same reason as basePlatformResponseData; an explicit JSON null
        /// still overrides it.
        /// </summary>
        private QueryPackageInfoDetail _baseMapResponse = new QueryPackageInfoDetail();
        public QueryPackageInfoDetail baseMapResponse { get { return _baseMapResponse; } set { _baseMapResponse = value; } }
    }

    /// <summary>
    /// 查询套餐门店详细数据包
    /// </summary>
    public class QueryPackageInfoDetail
    {
        //shopUniqueId	门店唯一编号
        //fPayState	系统支付方式
        //fPayBank	支付到账账户
        //fOrderType	其他订单付款方式
        //fIsDefault	一卡通模式（0单套餐模式 1多套餐模式）
        //packageMoney	统一价格（单位为分）
        //packageName	单套餐名称
        //fShopName	门店名称
        //packageList	套餐列表
        //packageType	套餐类型（1-学生套餐 2-成人套餐）
        //packageCode	套餐编号
        //operName	操作员姓名
        //operId	当前登录用户Id(发卡员UserId)
        //merchantId	平台唯一商户编号
        //shopId	门店编号
        //keyt	密钥

        /// <summary>
        /// 门店编号
        /// </summary>
        private string _shopUniqueId = "";
        public string shopUniqueId { get { return _shopUniqueId; } set { _shopUniqueId = value; } }
        /// <summary>
        /// 系统支付方式0 微信 1 支付宝
        /// </summary>
        private string _fPayState = string.Empty;
        /// <summary>
        /// A string holding "0" or "1", not a number.
        /// </summary>
        public string fPayState { get { return _fPayState; } set { _fPayState = value; } }
        /// <summary>
        /// 支付到账账户
        /// </summary>
        private string _fPayBank = string.Empty;
        public string fPayBank { get { return _fPayBank; } set { _fPayBank = value; } }
        /// <summary>
        /// 其他订单付款方式
        /// </summary>
        private string _fOrderType = string.Empty;
        public string fOrderType { get { return _fOrderType; } set { _fOrderType = value; } }
        /// <summary>
        /// 一卡通模式（0单套餐模式 1多套餐模式）
        /// </summary>
        private string _fIsDefault = string.Empty;
        /// <summary>
        /// A string, "0" for single-package mode and "1" for multi-package mode.
        /// </summary>
        public string fIsDefault { get { return _fIsDefault; } set { _fIsDefault = value; } }
        /// <summary>
        /// 统一价格
        /// </summary>
        private long _packageMoney = 0;
        /// <summary>
        /// In fen, per the field list above: 2500 means 25.00 yuan.
        /// </summary>
        public long packageMoney { get { return _packageMoney; } set { _packageMoney = value; } }
        /// <summary>
        /// 单套餐名称
        /// </summary>
        private string _packageName = string.Empty;
        public string packageName { get { return _packageName; } set { _packageName = value; } }
        /// <summary>
        /// 门店名称
        /// </summary>
        private string _fShopName = string.Empty;
        public string fShopName { get { return _fShopName; } set { _fShopName = value; } }
        /// <summary>
        /// 套餐列表
        /// </summary>
        private List<PackageInfo> _packageList = new List<PackageInfo>();
        /// <summary>
        /// Starts empty, so a response without a list gives zero items rather than null. When
        /// Json.NET fills an existing instance, it appends to this list, so reusing an instance for
        /// a second response would add to the items already there.
        /// </summary>
        public List<PackageInfo> packageList { get { return _packageList; } set { _packageList = value; } }
        /// <summary>
        /// 套餐类型（1-学生套餐 2-成人套餐）
        /// </summary>
        private string _packageType = string.Empty;
        public string packageType { get { return _packageType; } set { _packageType = value; } }
        /// <summary>
        /// 套餐编号
        /// </summary>
        private string _packageCode = string.Empty;
        /// <summary>
        /// The serialized key is fPackageCode, which differs from both the backing field and
        /// packageCode in the field list above.
        /// </summary>
        public string fPackageCode { get { return _packageCode; } set { _packageCode = value; } }
        /// <summary>
        /// 操作员姓名
        /// </summary>
        private string _operName = string.Empty;
        public string operName { get { return _operName; } set { _operName = value; } }
        /// <summary>
        /// 当前登录用户Id(发卡员UserId)
        /// </summary>
        private string _operId = string.Empty;
        public string operId { get { return _operId; } set { _operId = value; } }
        /// <summary>
        /// 平台唯一商户编号
        /// </summary>
        private string _merchantId = string.Empty;
        public string merchantId { get { return _merchantId; } set { _merchantId = value; } }
        /// <summary>
        /// 门店编号
        /// </summary>
        private string _shopId = string.Empty;
        public string shopId { get { return _shopId; } set { _shopId = value; } }
        /// <summary>
        /// 密钥
        /// </summary>
        private string _keyt = string.Empty;
        public string keyt { get { return _keyt; } set { _keyt = value; } }
    }

    /// <summary>
    /// 超级套餐出售数据包
    /// </summary>
    public class SuperPackageSales
    {

        /// <summary>
        /// 生效有效期 数值
        /// </summary>
        private string _effectDays = "";
        /// <summary>
        /// Read together with unit: effectDays "3" with unit "1" means three months. Both are
        /// strings.
        /// </summary>
        public string effectDays { get { return _effectDays; } set { _effectDays = value; } }
        /// <summary>
        /// 生效有效期 单位 0 日 1 月 2 年
        /// </summary>
        private string _unit = "";
        public string unit { get { return _unit; } set { _unit = value; } }
        /// <summary>
        /// 成本价格（分）
        /// </summary>
        private long _costPrice = 0;
        /// <summary>
        /// In fen: 9900 means 99.00 yuan.
        /// </summary>
        public long costPrice { get { return _costPrice; } set { _costPrice = value; } }
        /// <summary>
        /// 续费费用（分）
        /// </summary>
        private long _reNewFee = 0;
        /// <summary>
        /// Also in fen, the same as costPrice.
        /// </summary>
        public long reNewFee { get { return _reNewFee; } set { _reNewFee = value; } }
        /// <summary>
        /// 货架数量
        /// </summary>
        private string _fShelfNum = string.Empty;
        public string fShelfNum { get { return _fShelfNum; } set { _fShelfNum = value; } }
    }
}
