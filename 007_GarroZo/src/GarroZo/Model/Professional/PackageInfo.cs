/*
 * Holds one package record as plain mutable properties, each backed by a private field that
 * defaults to an empty string, zero or an empty list, except fShelfType, whose field starts as
 * null. Clone builds a new instance field by field, but only partly, so a caller who clones and
 * then edits must know which members stay linked to the source and which are reset.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 开卡送卡卷
    /// </summary>
    public class PackageInfo
    {
        /// <summary>
        /// This field has no initializer, so it stays null until set, unlike the string fields
        /// below that start empty. Clone does not copy it, so a clone also has null here.
        /// </summary>
        private string _fShelfType;
        public string fShelfType
        {
            get { return _fShelfType; }
            set { _fShelfType = value; }
        }

        /// <summary>
        /// Returns a shallow copy. Strings and numbers are copied, but packageSubInfoList is the
        /// same list object as the source's, so adding to or removing from either list changes
        /// both. superPackageSales and fShelfType are not copied, so the clone keeps its own new
        /// empty list and a null shelf type.
        /// </summary>
        public PackageInfo Clone()
        {
            PackageInfo newOne = new PackageInfo();
            newOne._cardCode = this._cardCode;
            newOne._fEffectEndTime = this._fEffectEndTime;
            newOne._fEffectMonth = this._fEffectMonth;
            newOne._fEffectStartTime = this._fEffectStartTime;
            newOne._fExceptionGoodsFlag = this._fExceptionGoodsFlag;
            newOne._fIsDefault = this._fIsDefault;
            newOne._fLimitShopFlag = this._fLimitShopFlag;
            newOne._fOrgId = this._fOrgId;
            newOne._fPackageCode = this._fPackageCode;
            newOne._fPackageName = this._fPackageName;
            newOne._fPackageSalesMoney = this._fPackageSalesMoney;
            newOne._fPackageTotalMoney = this._fPackageTotalMoney;
            newOne._fPackageTotalTicketCount = this._fPackageTotalTicketCount;
            newOne._fPackageType = this._fPackageType;
            newOne._fState = this._fState;
            newOne._fUseType = this._fUseType;
            // Assigns the reference, not a copy of the list or its items.
            newOne._packageSubInfoList = this._packageSubInfoList;
            // Reads through the property rather than the field, but the getter returns the field
            // directly, so the result is the same.
            newOne._fShelfNum = this.fShelfNum;
            return newOne;
        }

        /// <summary>
        /// 礼品卡信息编码 派生寄售品原来是 卡服务号
        /// </summary>
        private string _fShelfNum = string.Empty;
        public string fShelfNum
        {
            get { return _fShelfNum; }
            set { _fShelfNum = value; }
        }

        /// <summary>
        /// Starts as an empty list so callers can add items without a null check, though the setter
        /// accepts null. A clone gets its own new empty list instead of this one.
        /// </summary>
        private List<SuperPackageSales> _superPackageSales = new List<SuperPackageSales>();
        public List<SuperPackageSales> superPackageSales
        {
            get { return _superPackageSales; }
            set { _superPackageSales = value; }
        }

        private string _fEffectStartTime = string.Empty;
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }

        private string _fEffectEndTime = string.Empty;
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }


        /// <summary>
        /// Starts empty, and the setter replaces the whole list. Clone hands this same list
        /// instance to the copy.
        /// </summary>
        private List<PackageSubInfoModel> _packageSubInfoList = new List<PackageSubInfoModel>();
        public List<PackageSubInfoModel> packageSubInfoList
        {
            get { return _packageSubInfoList; }
            set { _packageSubInfoList = value; }
        }

        /// <summary>
        /// 会员卡号
        /// </summary>
        private string _cardCode = string.Empty;
        public string cardCode
        {
            get { return _cardCode; }
            set { _cardCode = value; }
        }

        /// <summary>
        /// 礼品卡编码 或寄售品编码
        /// </summary>
        private string _fPackageCode = string.Empty;
        public string fPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }

        private string _fPackageName = string.Empty;
        public string fPackageName
        {
            get { return _fPackageName; }
            set { _fPackageName = value; }
        }

        private string _fPackageType = string.Empty;
        public string fPackageType
        {
            get { return _fPackageType; }
            set { _fPackageType = value; }
        }

        private string _fUseType = string.Empty;
        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }

        /// <summary>
        /// The totals and the sales amount are 64-bit integers with no sign or range checks, so the
        /// setters store any value given.
        /// </summary>
        private long _fPackageTotalMoney = 0;
        public long fPackageTotalMoney
        {
            get { return _fPackageTotalMoney; }
            set { _fPackageTotalMoney = value; }
        }

        private long _fPackageTotalTicketCount = 0;
        public long fPackageTotalTicketCount
        {
            get { return _fPackageTotalTicketCount; }
            set { _fPackageTotalTicketCount = value; }
        }

        private long _fPackageSalesMoney = 0;
        public long fPackageSalesMoney
        {
            get { return _fPackageSalesMoney; }
            set { _fPackageSalesMoney = value; }
        }

        private string _fLimitShopFlag = string.Empty;
        public string fLimitShopFlag
        {
            get { return _fLimitShopFlag; }
            set { _fLimitShopFlag = value; }
        }

        private string _fExceptionGoodsFlag = string.Empty;
        public string fExceptionGoodsFlag
        {
            get { return _fExceptionGoodsFlag; }
            set { _fExceptionGoodsFlag = value; }
        }

        /// <summary>
        /// A plain int that defaults to 0. Nothing here links it to fEffectStartTime or
        /// fEffectEndTime, which are free-form strings.
        /// </summary>
        private int _fEffectMonth = 0;
        public int fEffectMonth
        {
            get { return _fEffectMonth; }
            set { _fEffectMonth = value; }
        }

        private int _fState = 0;
        public int fState
        {
            get { return _fState; }
            set { _fState = value; }
        }

        private string _fOrgId = string.Empty;
        public string fOrgId
        {
            get { return _fOrgId; }
            set { _fOrgId = value; }
        }

        private string _fIsDefault = string.Empty;
        public string fIsDefault
        {
            get { return _fIsDefault; }
            set { _fIsDefault = value; }
        }
    }
}
