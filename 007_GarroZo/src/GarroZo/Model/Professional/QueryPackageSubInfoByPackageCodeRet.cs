/*
 * Request and response classes for looking up the sub-items of a package by its code.
 * QueryPackageSubInfoByPackageCodeRetSend carries the shop unique ID, the package code and the
 * merchant, shop, operator and token values. QueryPackageSubInfoByPackageCodeRet carries the
 * status strings and a path down to a list of PackageSubInfoModel items through
 * basePlatformResponseData and baseMapResponse. Start and end effect times appear at three levels
 * (the top, PakageResult and each item), and each level is its own separate pair. Every member
 * starts non-null, so the path can be read straight after construction.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// The effect-time pair here is separate from the pair in baseMapResponse and in each item, so
    /// filling one level leaves the others empty.
    /// </summary>
    public class QueryPackageSubInfoByPackageCodeRet
    {
        //有效时间
        private string _fEffectStartTime = string.Empty;
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }
        //有效时间
        private string _fEffectEndTime = string.Empty;
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }
        /// <summary>
        /// Created up front, so basePlatformResponseData.baseMapResponse.packageSubInfoList is an
        /// empty list, not null, when nothing is filled in.
        /// </summary>
        private QueryPackageSubInfoByPackageCodeRetData _basePlatformResponseData = new QueryPackageSubInfoByPackageCodeRetData();
        public QueryPackageSubInfoByPackageCodeRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }
        ///<summary>
        /// 错误代码，无逻辑错误，返回“成功”
        /// </summary>
        private string _resultCode = string.Empty;
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// 逻辑错误代码，无逻辑错误，返回“AAAAAAA”
        /// </summary>
        private string _logicCode = string.Empty;
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
        /// <summary>
        /// 错误信息，无逻辑错误，返回“成功”
        /// </summary>
        private string _resultMsg = string.Empty;
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }

    /// <summary>
    /// A wrapper with a single property that adds a level of nesting between the status envelope
    /// and the package result.
    /// </summary>
    public class QueryPackageSubInfoByPackageCodeRetData
    {
        private PakageResult _baseMapResponse = new PakageResult();
        public PakageResult baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }
    /// <summary>
    /// Holds the package-wide effect window plus the item list; an item's own window is kept apart
    /// and may differ.
    /// </summary>
    public class PakageResult
    {
        //有效时间
        private string _fEffectStartTime = string.Empty;
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }
        //有效时间
        private string _fEffectEndTime = string.Empty;
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }
        /// <summary>
        /// An empty list by default, so a package with no sub-items gives a count of zero.
        /// </summary>
        private List<PackageSubInfoModel> _packageSubInfoList = new List<PackageSubInfoModel>();
        public List<PackageSubInfoModel> packageSubInfoList
        {
            get { return _packageSubInfoList; }
            set { _packageSubInfoList = value; }
        }
    }
    /// <summary>
    /// One sub-item; fValue and fItemPrice are longs starting at 0, while price is a string.
    /// </summary>
    public class PackageSubInfoModel
    {
        //有效时间
        private string _fEffectStartTime = string.Empty;
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }
        //有效时间
        private string _fEffectEndTime = string.Empty;
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }
        //套包编号
        private string _fPackageCode = string.Empty;
        /// <summary>
        /// The package code is repeated on every item, so items from different packages can sit in
        /// one list and still be told apart.
        /// </summary>
        public string fPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }
        //使用方
        private string _fUseType = string.Empty;
        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }
        //商品编号
        private string _fGoodNum = string.Empty;
        public string fGoodNum
        {
            get { return _fGoodNum; }
            set { _fGoodNum = value; }
        }
        //商品名称
        private string _fGoodName = string.Empty;
        public string fGoodName
        {
            get { return _fGoodName; }
            set { _fGoodName = value; }
        }
        //原价
        private long _fValue = 0;
        public long fValue
        {
            get { return _fValue; }
            set { _fValue = value; }
        }
        //现价
        private long _fItemPrice = 0;
        public long fItemPrice
        {
            get { return _fItemPrice; }
            set { _fItemPrice = value; }
        }
        /// <summary>
        /// Unlike the other strings, this one defaults to "0" rather than empty, so an unset price
        /// reads as zero text; it is separate from fItemPrice and not kept in step with it.
        /// </summary>
        private string _price = "0";
        /// <summary>
        /// 当前价
        /// </summary>
        public string price
        {
            get { return _price; }
            set { _price = value; }
        }
    }

    /// <summary>
    /// Request values for the lookup; every string defaults to empty, so any unset identifier is
    /// sent as empty, not null.
    /// </summary>
    public class QueryPackageSubInfoByPackageCodeRetSend
    {
        /// <summary>
        /// 门店ID
        /// </summary>
        private string _shopUniqueId = "";
        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
        /// <summary>
        /// 套包编号
        /// </summary>
        private string _packageCode = string.Empty;
        /// <summary>
        /// The package code to look up; matching it against fPackageCode on the returned items is
        /// up to the caller.
        /// </summary>
        public string packageCode
        {
            get { return _packageCode; }
            set { _packageCode = value; }
        }
        /// <summary>
        /// 商户
        /// </summary>
        private string _merchantId = string.Empty;
        /// <summary>
        /// 门店
        /// </summary>
        private string _shopId = string.Empty;
        /// <summary>
        /// 操作人
        /// </summary>
        private string _operId = string.Empty;
        /// <summary>
        /// 操作人姓名
        /// </summary>
        private string _operName = string.Empty;
        /// <summary>
        /// token
        /// </summary>
        private string _keyt = string.Empty;

        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }
        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }
        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }
        /// <summary>
        /// The token is a plain string property next to the operator fields and has no checks of
        /// its own.
        /// </summary>
        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }

    }
}
