/*
 * Describes one line of a sale: identifiers, count, money fields, clerk, card data, validity
 * window and any package sub-items. Every member is a plain get/set pair with no logic, so values
 * are whatever callers assign. Amounts come in two types: goodsMoney and deductionMoney are
 * double, while allPrice, discountPrice, vipPrice and fItemPrice are long. The count exists both
 * as the string goodsCount and the long num.
 */
using System.Collections.Generic;
using GarroZo.Model.Professional;

namespace GarroZo.Model
{
    public class Good
    {
        private string _goodsId = string.Empty;
        public string goodsId
        {
            get { return _goodsId; }
            set { _goodsId = value; }
        }

        private string _goodsName = string.Empty;
        public string goodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; }
        }

        private string _brandId = string.Empty;
        /// <summary>
        /// Exposes the _brandId field under the name grandId, so code reading the brand id must go
        /// through grandId.
        /// </summary>
        public string grandId
        {
            get { return _brandId; }
            set { _brandId = value; }
        }

        private string _classsId = string.Empty;
        public string classsId
        {
            get { return _classsId; }
            set { _classsId = value; }
        }

        private string _assistant = string.Empty;
        public string assistant
        {
            get { return _assistant; }
            set { _assistant = value; }
        }

        private string _cardCode = string.Empty;
        public string cardCode
        {
            get { return _cardCode; }
            set { _cardCode = value; }
        }

        /// <summary>
        /// Kept as a string defaulting to "", unlike num, which is a long defaulting to 0. Any
        /// arithmetic on it needs parsing first.
        /// </summary>
        private string _goodsCount = string.Empty;
        public string goodsCount
        {
            get { return _goodsCount; }
            set { _goodsCount = value; }
        }

        private double _goodsMoney = 0;
        public double goodsMoney
        {
            get { return _goodsMoney; }
            set { _goodsMoney = value; }
        }

        /// <summary>
        /// The long fields declared without initializers start at 0 by language default.
        /// </summary>
        long _num;
        public long num
        {
            get { return _num; }
            set { _num = value; }
        }

        long _allPrice;
        public long allPrice
        {
            get { return _allPrice; }
            set { _allPrice = value; }
        }

        long _discountPrice;
        public long discountPrice
        {
            get { return _discountPrice; }
            set { _discountPrice = value; }
        }

        long _vipPrice;
        public long vipPrice
        {
            get { return _vipPrice; }
            set { _vipPrice = value; }
        }

        private double _deductionMoney = 0;
        public double deductionMoney
        {
            get { return _deductionMoney; }
            set { _deductionMoney = value; }
        }

        private string _darkCode = string.Empty;
        public string darkCode
        {
            get { return _darkCode; }
            set { _darkCode = value; }
        }

        /// <summary>
        /// discountFlag starts at 0 like the long fields, and the class assigns no meaning to its
        /// values.
        /// </summary>
        int _discountFlag;
        public int discountFlag
        {
            get { return _discountFlag; }
            set { _discountFlag = value; }
        }

        /// <summary>
        /// Unlike most string fields here, _fUserCode has no initializer, so fUserCode is null
        /// until set.
        /// </summary>
        private string _fUserCode;
        public string fUserCode
        {
            get { return _fUserCode; }
            set { _fUserCode = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can Add sub-items without a null check. Assigning
        /// null through the setter removes that guarantee.
        /// </summary>
        private List<PackageSubInfoModel> _packageSubInfoList = new List<PackageSubInfoModel>();
        public List<PackageSubInfoModel> packageSubInfoList
        {
            get { return _packageSubInfoList; }
            set { _packageSubInfoList = value; }
        }

        /// <summary>
        /// The start and end times are strings defaulting to "". No format, and no ordering between
        /// the two, is enforced here.
        /// </summary>
        private string _fEffectStartTime = string.Empty;
        /// <summary>
        /// 项目有效期开始时间
        /// </summary>
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }

        private string _fEffectEndTime = string.Empty;
        /// <summary>
        /// 项目有效期结束时间
        /// </summary>
        public string fEffectEndTime
        {        
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }

        long _fItemPrice;
        public long fItemPrice
        {
            get { return _fItemPrice; }
            set { _fItemPrice = value; }
        }

        /// <summary>
        /// Defaults to the string "0" rather than "", so an untouched item reports "0".
        /// </summary>
        private string _dateFlag = "0";
        public string dateFlag
        {
            get { return _dateFlag; }
            set { _dateFlag = value; }
        }

        private string _assistantName = string.Empty;
        /// <summary>
        /// 店员姓名
        /// </summary>
        public string assistantName
        {
            get { return _assistantName; }
            set { _assistantName = value; }
        }

        private string _fSubId = string.Empty;
        public string fSubId
        {
            get { return _fSubId; }
            set { _fSubId = value; }
        }

        /// <summary>
        /// Stored as a plain string; this class does not enforce uniqueness.
        /// </summary>
        private string _fShelfNum = string.Empty;
        /// <summary>
        ///货架码（套餐的唯一码）
        /// </summary> 
        public string fShelfNum
        {
            get { return _fShelfNum; }
            set { _fShelfNum = value; }
        }
    }
}
