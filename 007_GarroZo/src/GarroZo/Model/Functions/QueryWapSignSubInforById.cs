/*
 * Plain data carriers for a query keyed by a promotion rule id: QueryWapSignSubInforByIdSend holds
 * the request values, and QueryWapSignSubInforByIdBase wraps a QueryWapSignSubInforByIdResult that
 * holds two lists, one of MarketList entries and one of PrivateList entries. Every property is a
 * plain get/set pair over a private field, with no validation, parsing or conversion. Fields start
 * at non-null defaults (empty strings, zero, empty lists), so a freshly built object can be read
 * without null checks until a setter assigns null.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Functions
{
    /// <summary>
    /// Outer wrapper around the result; callers reach the two lists through baseMapResponse.
    /// </summary>
    public class QueryWapSignSubInforByIdBase
    {
        /// <summary>
        /// Created eagerly so that baseMapResponse.marketList is readable on a new wrapper without
        /// first assigning a result.
        /// </summary>
        private QueryWapSignSubInforByIdResult _baseMapResponse = new QueryWapSignSubInforByIdResult();

        /// <summary>
        ///  结果集
        /// </summary>
        public QueryWapSignSubInforByIdResult baseMapResponse
        {
            get { return _baseMapResponse; }
            // Any value is accepted, including null; after a null assignment, reads such as
            // baseMapResponse.marketList throw NullReferenceException.
            set { _baseMapResponse = value; }
        }
    }

    /// <summary>
    /// Groups the two rule lists returned for one query; either list may be empty.
    /// </summary>
    public class QueryWapSignSubInforByIdResult
    {
        /// <summary>
        /// Starts empty rather than null, so callers can count or loop over it straight away; a
        /// setter can still replace it with null.
        /// </summary>
        private List<MarketList> _marketList = new List<MarketList>();
        private List<PrivateList> _privateList = new List<PrivateList>();

        /// <summary>
        /// 优惠促销规则表
        /// </summary>
        public List<MarketList> marketList
        {
            get { return _marketList; }
            set { _marketList = value; }
        }

        /// <summary>
        /// 赠卡规则表
        /// </summary>
        public List<PrivateList> privateList
        {
            get { return _privateList; }
            set { _privateList = value; }
        }
    }

    /// <summary>
    /// One promotion rule entry. Nearly every value, including amounts, day counts, multiples and
    /// times, is held as text, so callers must parse them; fNum is the only integer here.
    /// </summary>
    public class MarketList
    {
        private string _fMarketMainId = string.Empty;
        private string _fMarketName = string.Empty;
        private string _commission = string.Empty;
        private string _fDays = string.Empty;
        private string _fEffectDays = string.Empty;
        private string _fEndTime = string.Empty;
        private string _fExpMultiple = string.Empty;
        private string _fMarketSubId = string.Empty;
        private string _fMarketTypeId = string.Empty;
        private string _fMer = string.Empty;
        private string _fName = string.Empty;
        /// <summary>
        /// Defaults to 0, so an entry whose count was never set cannot be told apart from one set
        /// to zero.
        /// </summary>
        private int _fNum = 0;
        private string _fRewardType = string.Empty;
        private string _fRewardValue = string.Empty;
        /// <summary>
        /// Kept as text, like the minimum below it; nothing here checks that the minimum is not
        /// above the maximum.
        /// </summary>
        private string _fRewardValue_max = string.Empty;
        private string _fRewardValue_min = string.Empty;
        private string _fSendCusMoney = string.Empty;
        private string _fStartTime = string.Empty;
        private string _fType = string.Empty;
        private string _fUseTime = string.Empty;
        private string _fUseType = string.Empty;
        private string _numberOfPeople = string.Empty;

        /// <summary>
        /// 佣金
        /// </summary>
        public string commission
        {
            get { return _commission; }
            set { _commission = value; }
        }

        /// <summary>
        /// 有效时限
        /// </summary>
        public string fDays
        {
            get { return _fDays; }
            set { _fDays = value; }
        }

        /// <summary>
        /// 生效天数
        /// </summary>
        public string fEffectDays
        {
            get { return _fEffectDays; }
            set { _fEffectDays = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string fEndTime
        {
            get { return _fEndTime; }
            set { _fEndTime = value; }
        }

        /// <summary>
        /// 体验倍数
        /// </summary>
        public string fExpMultiple
        {
            get { return _fExpMultiple; }
            set { _fExpMultiple = value; }
        }

        /// <summary>
        /// 优惠促销子规则编号
        /// </summary>
        public string fMarketSubId
        {
            get { return _fMarketSubId; }
            set { _fMarketSubId = value; }
        }

        /// <summary>
        /// 优惠促销类型编号
        /// </summary>
        public string fMarketTypeId
        {
            get { return _fMarketTypeId; }
            set { _fMarketTypeId = value; }
        }

        /// <summary>
        /// 商户号
        /// </summary>
        public string fMer
        {
            get { return _fMer; }
            set { _fMer = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string fName
        {
            get { return _fName; }
            set { _fName = value; }
        }

        /// <summary>
        /// The only numeric property of MarketList; it has no description and is used as it stands.
        /// </summary>
        public int fNum
        {
            get { return _fNum; }
            set { _fNum = value; }
        }

        /// <summary>
        /// 固定金额还是百分比
        /// </summary>
        public string fRewardType
        {
            // Tells how fRewardValue is to be read, as a fixed amount or a percentage; this class
            // stores the flag but does not apply it.
            get { return _fRewardType; }
            set { _fRewardType = value; }
        }

        /// <summary>
        /// 赠送优惠券金额
        /// </summary>
        public string fRewardValue
        {
            // Held as text, so a value such as "10" or "10.5" comes through unchanged and must be
            // parsed by whoever reads it.
            get { return _fRewardValue; }
            set { _fRewardValue = value; }
        }

        /// <summary>
        /// 优惠最大上限
        /// </summary>
        public string fRewardValue_max
        {
            get { return _fRewardValue_max; }
            set { _fRewardValue_max = value; }
        }

        /// <summary>
        /// 优惠最小下限
        /// </summary>
        public string fRewardValue_min
        {
            get { return _fRewardValue_min; }
            set { _fRewardValue_min = value; }
        }

        /// <summary>
        /// VIP自己送会员金额
        /// </summary>
        public string fSendCusMoney
        {
            get { return _fSendCusMoney; }
            set { _fSendCusMoney = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string fStartTime
        {
            // Start and end times are strings with no format enforced here, so comparing or
            // ordering them needs parsing first.
            get { return _fStartTime; }
            set { _fStartTime = value; }
        }

        /// <summary>
        /// 有效期类型
        /// </summary>
        public string fType
        {
            get { return _fType; }
            set { _fType = value; }
        }

        /// <summary>
        /// 使用时限(整数字段)
        /// </summary>
        public string fUseTime
        {
            get { return _fUseTime; }
            set { _fUseTime = value; }
        }

        /// <summary>
        /// 使用期限类型
        /// </summary>
        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }

        /// <summary>
        /// 人数
        /// </summary>
        public string numberOfPeople
        {
            get { return _numberOfPeople; }
            set { _numberOfPeople = value; }
        }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string fMarketName
        {
            get { return _fMarketName; }
            set { _fMarketName = value; }
        }

        /// <summary>
        /// 优惠促销规则编号
        /// </summary>
        public string fMarketMainId
        {
            get { return _fMarketMainId; }
            set { _fMarketMainId = value; }
        }


    }

    /// <summary>
    /// One card-gift rule entry. fGivenDay and FPrice are integers that default to 0; the other
    /// values are strings that default to empty.
    /// </summary>
    public class PrivateList
    {
        private int _fGivenDay = 0;
        private string _fGivenWay = string.Empty;
        private string _fId = string.Empty;
        private string _fMer = string.Empty;
        private string _fPackageName = string.Empty;
        private string _fPackageSubCode = string.Empty;
        private int _fPrice = 0;

        /// <summary>
        /// Integer with no description; 0 is both its default and a value that could be assigned.
        /// </summary>
        public int fGivenDay
        {
            get { return _fGivenDay; }
            set { _fGivenDay = value; }
        }

        public string fGivenWay
        {
            get { return _fGivenWay; }
            set { _fGivenWay = value; }
        }

        /// <summary>
        /// id
        /// </summary>
        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }

        /// <summary>
        /// 商家编号
        /// </summary>
        public string fMer
        {
            get { return _fMer; }
            set { _fMer = value; }
        }

        /// <summary>
        /// 套餐名称
        /// </summary>
        public string fPackageName
        {
            get { return _fPackageName; }
            set { _fPackageName = value; }
        }

        /// <summary>
        /// 套餐编码
        /// </summary>
        public string fPackageSubCode
        {
            get { return _fPackageSubCode; }
            set { _fPackageSubCode = value; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public int FPrice
        {
            get { return _fPrice; }
            set { _fPrice = value; }
        }
    }

    /// <summary>
    /// Request values for the query, identified by fMarketMainId and shopUniqueId, with recharge
    /// and member-grade settings packed into delimited strings.
    /// </summary>
    public class QueryWapSignSubInforByIdSend
    {
        private string _cusRechargeSet = string.Empty;
        private string _fMarketMainId = string.Empty;
        private string _fCusGradeRel = string.Empty;
        private int _fRechargeLev = 0;
        private string _shopUniqueId = string.Empty;

        /// <summary>
        /// 告之对应关系拼成的字符串！格式：固定金额;100#>1000$￥
        /// </summary>
        public string cusRechargeSet
        {
            // Stored exactly as given; building the delimited string in the format shown above,
            // and splitting it again, happens outside this class.
            get { return _cusRechargeSet; }
            set { _cusRechargeSet = value; }
        }

        /// <summary>
        /// 优惠促销规则编号
        /// </summary>
        public string fMarketMainId
        {
            get { return _fMarketMainId; }
            set { _fMarketMainId = value; }
        }

        /// <summary>
        /// 会员等级和折扣拼成的字符串！格式：中级会员=>95.00=>2
        /// </summary>
        public string fCusGradeRel
        {
            // A composite string that is passed through unchanged; no check is made that it
            // matches the format shown above.
            get { return _fCusGradeRel; }
            set { _fCusGradeRel = value; }
        }

        /// <summary>
        /// 每充值xxx元
        /// </summary>
        public int fRechargeLev
        {
            // Integer recharge step; it defaults to 0, so a request sent without setting it
            // carries 0.
            get { return _fRechargeLev; }
            set { _fRechargeLev = value; }
        }


        /// <summary>
        /// 门店编号
        /// </summary>
        public string shopUniqueId
        {
            // Defaults to an empty string, so a request built without a shop id carries "" rather
            // than null.
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
    }
}
