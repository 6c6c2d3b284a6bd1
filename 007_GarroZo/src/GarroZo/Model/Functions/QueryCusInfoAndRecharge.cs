/*
 * Plain data classes for one query and its response. QueryCusInfoAndRechargeSend holds the two
 * request strings. QueryCusInfoAndRechargeRet holds the status strings and the path
 * basePlatformResponseData, then baseMapResponse, then the user, recharge-setting, shop and
 * recharge-history parts. Every reference-typed member starts as a new empty object, list or
 * string, so the whole chain can be walked without null checks unless a caller or a deserializer
 * assigns null. The classes hold no logic and no order of calls, so any ordering or checking of
 * values happens in the code that fills or reads them.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Functions
{
    /// <summary>
    /// Top of the response; the three status strings start empty rather than null, so a response
    /// never filled reads as empty codes.
    /// </summary>
    public class QueryCusInfoAndRechargeRet
    {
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
        /// <summary>
        /// Starts as a new instance, so reading basePlatformResponseData.baseMapResponse straight
        /// after construction gets an object rather than null.
        /// </summary>
        private QueryCusInfoAndRechargeBase _basePlatformResponseData = new QueryCusInfoAndRechargeBase();
        public QueryCusInfoAndRechargeBase basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }
    }

    /// <summary>
    /// A wrapper with one property that only adds a level of nesting between the status envelope
    /// and the result parts.
    /// </summary>
    public class QueryCusInfoAndRechargeBase
    {
        private QueryCusInfoAndRechargeResult _baseMapResponse = new QueryCusInfoAndRechargeResult();
        public QueryCusInfoAndRechargeResult baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }
    /// <summary>
    /// Each of the four parts is created up front, so a result missing any of them still gives
    /// empty objects and an empty list; note that the ShopInfo property is capitalised while its
    /// siblings are not.
    /// </summary>
    public class QueryCusInfoAndRechargeResult
    {
        private UserInfo _userInfo = new UserInfo();
        public UserInfo userInfo
        {
            get { return _userInfo; }
            set { _userInfo = value; }
        }
        private cusRechargeInfo _cusRechargeInfo = new cusRechargeInfo();
        public cusRechargeInfo cusRechargeInfo
        {
            get { return _cusRechargeInfo; }
            set { _cusRechargeInfo = value; }
        }
        private ShopInfo _shopInfo = new ShopInfo();
        public ShopInfo ShopInfo
        {
            get { return _shopInfo; }
            set { _shopInfo = value; }
        }
        /// <summary>
        /// An empty list by default, so a result with no history gives a count of zero rather than
        /// a null reference.
        /// </summary>
        private List<RechargeList> _rechargeList = new List<RechargeList>();
        public List<RechargeList> rechargeList
        {
            get { return _rechargeList; }
            set { _rechargeList = value; }
        }
    }
    /// <summary>
    /// One history record; the two numeric fields are long and start at 0, and every string starts
    /// empty.
    /// </summary>
    public class RechargeList
    {
        /// <summary>
        /// 消费时间
        /// </summary>
        private string _fCreateTime = "";
        public string fCreateTime
        {
            get { return _fCreateTime; }
            set { _fCreateTime = value; }
        }
        private long _fPrinctpal = 0;
        //积分
        public long fPrinctpal
        {
            get { return _fPrinctpal; }
            set { _fPrinctpal = value; }
        }
        private long _fGrants = 0;
        //成长值
        public long fGrants
        {
            get { return _fGrants; }
            set { _fGrants = value; }
        }
        /// <summary>
        /// 会员ID
        /// </summary>
        private string _CusCode = string.Empty;
        /// <summary>
        /// The backing field _CusCode differs in case from this property; only the property name is
        /// public.
        /// </summary>
        public string cusCode
        {
            get { return _CusCode; }
            set { _CusCode = value; }
        }
        //会员名字
        private string _fCusName = string.Empty;
        public string fCusName
        {
            get { return _fCusName; }
            set { _fCusName = value; }
        }
        //商品信息
        private string _fMer = string.Empty;
        public string fMer
        {
            get { return _fMer; }
            set { _fMer = value; }
        }
        //商户信息
        private string _fRechargeShopCode = string.Empty;
        public string fRechargeShopCode
        {
            get { return _fRechargeShopCode; }
            set { _fRechargeShopCode = value; }
        }
        //商户信息
        private string _fRechargeShopName = string.Empty;
        public string fRechargeShopName
        {
            get { return _fRechargeShopName; }
            set { _fRechargeShopName = value; }
        }
        /// <summary>
        /// The flag, account, market and plan fields are free-form strings with no checks, so any
        /// text assigned is kept as given.
        /// </summary>
        private string _fTicketFlag = string.Empty;
        public string fTicketFlag
        {
            get { return _fTicketFlag; }
            set { _fTicketFlag = value; }
        }
        private string _fAccountNum = string.Empty;
        public string fAccountNum
        {
            get { return _fAccountNum; }
            set { _fAccountNum = value; }
        }
        private string _fMarketName = string.Empty;
        public string fMarketName
        {
            get { return _fMarketName; }
            set { _fMarketName = value; }
        }
        private string _fMarketPlanId = string.Empty;
        public string fMarketPlanId
        {
            get { return _fMarketPlanId; }
            set { _fMarketPlanId = value; }
        }
        private string _fOoderNum = string.Empty;
        /// <summary>
        /// 订单号
        /// </summary>
        public string fOoderNum
        {
            get { return _fOoderNum; }
            set { _fOoderNum = value; }
        }
    }

    /// <summary>
    /// cusRechargeSet stays a string, so the codes in the comment below are compared as text, not
    /// as numbers.
    /// </summary>
    public class cusRechargeInfo
    {
        //是否设置卡充分转现 1是 0否 2 是并发送短信
        private string _cusRechargeSet = string.Empty;
        public string cusRechargeSet
        {
            get { return _cusRechargeSet; }
            set { _cusRechargeSet = value; }
        }
        /// <summary>
        /// The backing list is itself a public field, so the field and the property share one
        /// reference; assigning either one replaces the list seen through both.
        /// </summary>
        public List<cusRechargeList> _cusRechargeList = new List<cusRechargeList>();
        public List<cusRechargeList> cusRechargeList
        {
            get { return _cusRechargeList; }
            set { _cusRechargeList = value; }
        }
    }
    public class MarketInfo
    {
        private string _fMarketId = string.Empty;
        public string fMarketId
        {
            get { return _fMarketId; }
            set { _fMarketId = value; }
        }
        private string _fMarketName = string.Empty;
        public string fMarketName
        {
            get { return _fMarketName; }
            set { _fMarketName = value; }
        }
    }
    /// <summary>
    /// One level entry: level is a long starting at 0, F_REWARD_VALUE is kept as a string, and
    /// marketList starts empty.
    /// </summary>
    public class cusRechargeList
    {
        private long _level = 0;
        public long level
        {
            get { return _level; }
            set { _level = value; }
        }
        private string _F_REWARD_VALUE = string.Empty;
        public string F_REWARD_VALUE
        {
            get { return _F_REWARD_VALUE; }
            set { _F_REWARD_VALUE = value; }
        }
        /// <summary>
        /// Each level owns its own MarketInfo list; entries with the same fMarketId under different
        /// levels are separate objects.
        /// </summary>
        private List<MarketInfo> _marketList = new List<MarketInfo>();
        public List<MarketInfo> marketList
        {
            get { return _marketList; }
            set { _marketList = value; }
        }
    }

    /// <summary>
    /// Request values for this query; both are strings that default to empty, so an unset field is
    /// sent as empty, not null.
    /// </summary>
    public class QueryCusInfoAndRechargeSend
    {
        /// <summary>
        /// 门店ID
        /// </summary>
        private string _shopUniqueId = string.Empty;
        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
        private string _queryTypeNum = string.Empty;
        public string queryTypeNum
        {
            get { return _queryTypeNum; }
            set { _queryTypeNum = value; }
        }
    }

}
