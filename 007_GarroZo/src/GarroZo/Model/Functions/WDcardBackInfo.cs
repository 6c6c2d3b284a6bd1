/*
 * Data classes for a cancellation (撤单) flow with no logic of their own. ResultInfo describes one
 * cancellation result: the cancel type, customer and shop-user details, price figures, marketing
 * reward details, a list of item records from GarroZo.Model.Professional, and a nested
 * WDcardBackInfo with the counts and card or package details. WDcardBackConfirm carries the
 * request-side values: paging, the dark code, operator and shop identifiers, the token and the
 * cancellation amount. WDcardBackPlanInFo describes one plan that can be cancelled. Most members
 * start with non-null defaults, but the strings in MarketingRewordDetail start as null.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Functions
{
   /// <summary>
   /// Several public names here differ from their backing fields (_memberId is fCusCode,
   /// _fPackageName is fTicketName, _fOriginalValue is fOldee, _fValue is fee), so use the public
   /// name when matching data to this class.
   /// </summary>
   public class ResultInfo
    {
        /// <summary>
        /// 撤销的类型
        /// 0标识无 1表示套包撤单 2表示卡项撤单 3表示原价撤单 9表示撤销营销赠送
        /// </summary>
       private string _fCancelType = string.Empty;
       /// <summary>
       /// Kept as a string, so the type codes in the comment above are compared as text; an unset
       /// value is an empty string, not "0".
       /// </summary>
       public string fCancelType
       {
           get { return _fCancelType; }
           set { _fCancelType = value; }
       }
       private string _cardCode = string.Empty;
       /// <summary>
       /// A separate value from cardInfoBean.fCardCode; setting one does not change the other.
       /// </summary>
       public string fCardCode
       {
           get
           {
               return _cardCode;
           }
           set
           {
               _cardCode = value;
           }
       }

       /// <summary>
       /// 营销赠送标识
       /// </summary>
       private int _makertingCount = 0;
       /// <summary>
       /// An int that starts at 0; nothing here ties it to the number of entries in
       /// marketingRewordDetail, so the two can differ.
       /// </summary>
       public int makertingCount
       {
           get { return _makertingCount; }
           set { _makertingCount = value; }
       }
       /// <summary>
       /// 营销赠送明细
       /// </summary>
       private List<MarketingRewordDetail> _MarketingRewordDetail = new List<MarketingRewordDetail>();
       public List<MarketingRewordDetail> marketingRewordDetail
       {
           get { return _MarketingRewordDetail; }
           set { _MarketingRewordDetail = value; }
       }
       //本次撤单项目信息
       private List<GarroZo.Model.Professional.QueryCusPackageDetailsInfoRetDetail> _multipleCardProjectList = new List<GarroZo.Model.Professional.QueryCusPackageDetailsInfoRetDetail>();
       /// <summary>
       /// Items use the QueryCusPackageDetailsInfoRetDetail type from the Professional namespace,
       /// so a change to that class changes what this list holds.
       /// </summary>
       public List<GarroZo.Model.Professional.QueryCusPackageDetailsInfoRetDetail> multipleCardProjectList
       {
           get { return _multipleCardProjectList; }
           set { _multipleCardProjectList = value; }
       }

       //撤单明细次数
       private WDcardBackInfo _cardInfoBean = new WDcardBackInfo();
       /// <summary>
       /// Created up front, so cardInfoBean.ticketCount and the other nested values read as
       /// defaults (0 or empty) before anything is filled in.
       /// </summary>
       public WDcardBackInfo cardInfoBean
       {
           get { return _cardInfoBean; }
           set { _cardInfoBean = value; }
       }
       private string _memberId = string.Empty; //会员ID
       public string fCusCode
       {
           get { return _memberId; }
           set { _memberId = value; }
       }
       private string _phone = string.Empty;//手机号码
       public string fCusPhone
       {
           get { return _phone; }
           set { _phone = value; }
       }
       private string _name = string.Empty; //名称
       public string fCusName
       {
           get { return _name; }
           set { _name = value; }
       }
       /// <summary>
       /// 使用方 1账户 2套包 3卡项
       /// </summary>
       private string _fUseType = string.Empty;
       /// <summary>
       /// Uses the codes 1, 2 and 3 from the comment above, while fPackageType below uses 1 and 2
       /// with a different meaning, so do not mix up the two fields.
       /// </summary>
       public string fUseType
       {
           get { return _fUseType; }
           set { _fUseType = value; }
       }
       //商户名
       private string _fShopName = string.Empty;
       public string fShopName
       {
           get { return _fShopName; }
           set { _fShopName = value; }
       }
       private string _fAssistant = string.Empty; //使用者
       /// <summary>
       /// Backed by _fAssistant; the public name fShopUserCode is the one seen outside the class.
       /// </summary>
       public string fShopUserCode
       {
           get { return _fAssistant; }
           set { _fAssistant = value; }
       }
       private string _fUserName = string.Empty; //使用者姓名
       public string fShopUserName
       {
           get { return _fUserName; }
           set { _fUserName = value; }
       }
       private string _fPackageName = string.Empty;//套包名
       public string fTicketName
       {
           get { return _fPackageName; }
           set { _fPackageName = value; }
       }
       private string _fPackageType = string.Empty;//1 卡项 2 套包
       public string fPackageType
       {
           get { return _fPackageType; }
           set { _fPackageType = value; }
       }
       private long _fGoodsPrice = 0; //套包价格
       /// <summary>
       /// This fPrice is a long, while WDcardBackInfo.fPrice is a string, so values cannot be
       /// copied between the two without conversion.
       /// </summary>
       public long fPrice
       {
           get { return _fGoodsPrice; }
           set { _fGoodsPrice = value; }
       }
       private long _fGoodsIntegral = 0; //套包积分价格
       public long fIntegral
       {
           get { return _fGoodsIntegral; }
           set { _fGoodsIntegral = value; }
       }
       private long _fOriginalValue = 0; //原价
       /// <summary>
       /// fOldee holds the original value and fee the current value below; both are long and start
       /// at 0.
       /// </summary>
       public long fOldee
       {
           get { return _fOriginalValue; }
           set { _fOriginalValue = value; }
       }
       private long _fValue = 0;//现价
       public long fee
       {
           get { return _fValue; }
           set { _fValue = value; }
       }
       private string _mainId = string.Empty;//撤单记录主键
       /// <summary>
       /// Holds the key of the cancellation record as a string; empty means no record has been set.
       /// </summary>
       public string fMainId
       {
           get { return _mainId; }
           set { _mainId = value; }
       }
       private string _orderNum = string.Empty;//订单号
       public string fOrderNum
       {
           get { return _orderNum; }
           set { _orderNum = value; }
       }
       private string _fPackageCode = string.Empty;//撤单套包编号
       public string fPackageCode
       {
           get { return _fPackageCode; }
           set { _fPackageCode = value; }
       }

    }

   /// <summary>
   /// 撤单计划
   /// </summary>
   public class WDcardBackInfo
   {
       //返积分
       private long _retreatIntegral;
       /// <summary>
       /// Both retreat amounts are long fields with no initializer, so they start at the type
       /// default of 0.
       /// </summary>
       public long retreatIntegral
       {
           get { return _retreatIntegral; }
           set { _retreatIntegral = value; }
       }
       //返原价
       private long _retreatOriginalSalesIntegral;
       public long retreatOriginalSalesIntegral
       {
           get { return _retreatOriginalSalesIntegral; }
           set { _retreatOriginalSalesIntegral = value; }
       }


        //可撤单次数
       private int _ticketCount = 0;
       /// <summary>
       /// The count that can still be cancelled and the repeat-use reduction count are separate
       /// ints, both starting at 0; nothing here keeps one within the other.
       /// </summary>
       public int ticketCount
       {
           get { return _ticketCount; }
           set { _ticketCount = value; }
       }
       //重消减次数
       private int _ticketOriginalNum = 0;
       public int ticketOriginalNum
       {
           get { return _ticketOriginalNum; }
           set { _ticketOriginalNum = value; }
       }

       ///////系统会员卡撤单bean

       private string _fCardCode = string.Empty; //卡项编码
       /// <summary>
       /// From here to the package section, the fields hold the card-side details; amounts are
       /// mixed, with fMoney as long, fCost as int, and fPrice and retreatMoney as strings.
       /// </summary>
       public string fCardCode
       {
           get { return _fCardCode; }
           set { _fCardCode = value; }
       }
       private long _fCardFaceValue = 0;
       public long fCardFaceValue
       {
           get { return _fCardFaceValue; }
           set { _fCardFaceValue = value; }
       }
       private string _fCardProductId = string.Empty;
       public string fCardProductId
       {
           get { return _fCardProductId; }
           set { _fCardProductId = value; }
       }
       /// <summary>
       /// fCardType and fItemId are ints defaulting to 0, so 0 cannot be told apart from "never
       /// set".
       /// </summary>
       private int _fCardType = 0;
       public int fCardType
       {
           get { return _fCardType; }
           set { _fCardType = value; }
       }
       private int _fCost = 0;
       public int fCost
       {
           get { return _fCost; }
           set { _fCost = value; }
       }
       private string _fDarkCode = string.Empty;
       public string fDarkCode
       {
           get { return _fDarkCode; }
           set { _fDarkCode = value; }
       }
       private string _fDefinedCard = string.Empty;
       public string fDefinedCard
       {
           get { return _fDefinedCard; }
           set { _fDefinedCard = value; }
       }
       private string _fEffectiveTime = string.Empty;
       public string fEffectiveTime
       {
           get { return _fEffectiveTime; }
           set { _fEffectiveTime = value; }
       }
       private string _fIsEcard = string.Empty;
       public string fIsEcard
       {
           get { return _fIsEcard; }
           set { _fIsEcard = value; }
       }
       private int _fItemId = 0;
       public int fItemId
       {
           get { return _fItemId; }
           set { _fItemId = value; }
       }
       private long _fMoney = 0;
       public long fMoney
       {
           get { return _fMoney; }
           set { _fMoney = value; }
       }
       private string _fPrice = string.Empty;
       public string fPrice
       {
           get { return _fPrice; }
           set { _fPrice = value; }
       }
       private string _fProjectId = string.Empty;
       public string fProjectId
       {
           get { return _fProjectId; }
           set { _fProjectId = value; }
       }
       private string _fProjectName = string.Empty;
       public string fProjectName
       {
           get { return _fProjectName; }
           set { _fProjectName = value; }
       }
       private string _fResourceType = string.Empty;
       public string fResourceType
       {
           get { return _fResourceType; }
           set { _fResourceType = value; }
       }
       private string _fState = string.Empty;
       public string fState
       {
           get { return _fState; }
           set { _fState = value; }
       }
       private string _fUseType = string.Empty;
       public string fUseType
       {
           get { return _fUseType; }
           set { _fUseType = value; }
       }
       private string _fId = string.Empty;
       public string fId
       {
           get { return _fId; }
           set { _fId = value; }
       }
       private string _retreatCardCode = string.Empty;
       public string retreatCardCode
       {
           get { return _retreatCardCode; }
           set { _retreatCardCode = value; }
       }
       private string _retreatCardProductName = string.Empty;
       public string retreatCardProductName
       {
           get { return _retreatCardProductName; }
           set { _retreatCardProductName = value; }
       }
       private string _retreatId = string.Empty;
       public string retreatId
       {
           get { return _retreatId; }
           set { _retreatId = value; }
       }
       /// <summary>
       /// Unlike fMoney, the retreat amount is kept as a string, so a caller has to parse it before
       /// doing any arithmetic.
       /// </summary>
       private string _retreatMoney = string.Empty;
       public string retreatMoney
       {
           get { return _retreatMoney; }
           set { _retreatMoney = value; }
       }
       private string _retreatOperCode = string.Empty;
       public string retreatOperCode
       {
           get { return _retreatOperCode; }
           set { _retreatOperCode = value; }
       }
       private string _retreatPreSalePrice = string.Empty;
       public string retreatPreSalePrice
       {
           get { return _retreatPreSalePrice; }
           set { _retreatPreSalePrice = value; }
       }

       //套包撤单bean
       //会员ID
       private string _fCusCode = string.Empty;
       /// <summary>
       /// From here on, the fields are for package cancellation; they sit on the same class as the
       /// card fields, so one instance can hold both sets.
       /// </summary>
       public string fCusCode
       {
           get { return _fCusCode; }
           set { _fCusCode = value; }
       }
       private string _fCusName = string.Empty;
       public string fCusName
       {
           get { return _fCusName; }
           set { _fCusName = value; }
       }
       private long _fGoodsPrice = 0;
       public long fGoodsPrice
       {
           get { return _fGoodsPrice; }
           set { _fGoodsPrice = value; }
       }
       private string _fPhone = string.Empty;
       public string fPhone
       {
           get { return _fPhone; }
           set { _fPhone = value; }
       }
       private string _fShopId = string.Empty;
       public string fShopId
       {
           get { return _fShopId; }
           set { _fShopId = value; }
       }
       private string _fUserName = string.Empty;
       public string fUserName
       {
           get { return _fUserName; }
           set { _fUserName = value; }
       }
       private string _fOperatorId = string.Empty;
       public string fOperatorId
       {
           get { return _fOperatorId; }
           set { _fOperatorId = value; }
       }
       //消耗积分
       private long _fGoodsNeedsIntegral = 0;
       /// <summary>
       /// The points used, as a long; WDcardBackConfirm has a property with the same name.
       /// </summary>
       public long fGoodsNeedsIntegral
       {
           get { return _fGoodsNeedsIntegral; }
           set { _fGoodsNeedsIntegral = value; }
       }
   }

    /// <summary>
    /// None of the five fields has an initializer, so a new instance has null strings, unlike the
    /// other classes here; readers must allow for null.
    /// </summary>
    public class MarketingRewordDetail
    {
        private string _fExecLogId;
        public string fExecLogId
        {
            get { return _fExecLogId; }
            set { _fExecLogId = value; }
        }
        private string _fRewardType;
        public string fRewardType
        {
            get { return _fRewardType; }
            set { _fRewardType = value; }
        }
        private string _fRewardValue;
        public string fRewardValue
        {
            get { return _fRewardValue; }
            set { _fRewardValue = value; }
        }
        private string _fResult;
        public string fResult
        {
            get { return _fResult; }
            set { _fResult = value; }
        }
        private string _countName;
        public string countName
        {
            get { return _countName; }
            set { _countName = value; }
        }
    }

    /// <summary>
    /// 撤单确认bean
    /// </summary>
    public class WDcardBackConfirm
    {
        //节点1  查询页数
        public string _queryTypeNum = "";
        /// <summary>
        /// The backing field _queryTypeNum above is public, so the field and the queryTypeNum
        /// property read and write the same value.
        /// </summary>
        public string darkCode { get { return _darkCode; } set { _darkCode = value; } }
        private string _darkCode = "";
        //节点1  页数
        public int PageNum { get { return _PageNum; } set { _PageNum = value; } }
        /// <summary>
        /// The page number starts at 1, not 0, so a request built without setting it asks for the
        /// first page.
        /// </summary>
        private int _PageNum = 1;
        /// <summary>
        /// The shop unique ID is kept apart from the shopId property further down; the two are
        /// separate values.
        /// </summary>
        public string shopUniqueId { get { return _shopUniqueId; } set { _shopUniqueId = value; } }
        private string _shopUniqueId = "";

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
        /// <summary>
        /// 操作人code
        /// </summary>
        private string _userCode = string.Empty;
        /// <summary>
        /// 撤单金额
        /// </summary>
        private string _retreatMoney = string.Empty;
        /// <summary>
        /// 撤单标识
        /// </summary>
        private string _bz = string.Empty;
        /// <summary>
        /// 获取套包撤单信息时的赠送积分
        /// </summary>
        private long _fGoodsNeedsIntegral = 0;

        /// <summary>
        /// A long that starts at 0, so a request that is never filled sends no points, not a
        /// missing value.
        /// </summary>
        public long fGoodsNeedsIntegral
        {
            get { return _fGoodsNeedsIntegral; }
            set { _fGoodsNeedsIntegral = value; }
        }
        /// <summary>
        /// A string, like WDcardBackInfo.retreatMoney; it is not checked or converted here.
        /// </summary>
        public string retreatMoney
        {
            get { return _retreatMoney; }
            set { _retreatMoney = value; }
        }

        public string bz
        {
            get { return _bz; }
            set { _bz = value; }
        }
        public string queryTypeNum
        {
            get { return _queryTypeNum; }
            set { _queryTypeNum = value; }
        }
        public string userCode
        {
            get { return _userCode; }
            set { _userCode = value; }
        }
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
        /// The token is kept as a plain string property next to the operator fields and has no
        /// checks of its own.
        /// </summary>
        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }
    }

    /// <summary>
    /// 可以撤单计划
    /// </summary>
    public class WDcardBackPlanInFo
    {
        /// <summary>
        /// One cancellable plan; fType is an int code that starts at 0 and has no meaning defined
        /// in this class.
        /// </summary>
        private int _fType = 0;
        public int fType
        {
            get { return _fType; }
            set { _fType = value; }
        }
        private string _fGoodsNum = string.Empty;
        public string fGoodsNum
        {
            get { return _fGoodsNum; }
            set { _fGoodsNum = value; }
        }
        private string _fGoodsName = string.Empty;
        public string fGoodsName
        {
            get { return _fGoodsName; }
            set { _fGoodsName = value; }
        }
        /// <summary>
        /// fMoney and fOriginalMoney are longs starting at 0, so the current and original amounts
        /// can be compared directly.
        /// </summary>
        private long _fMoney = 0;
        public long fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }
        /// <summary>
        /// fTicketCount and fTicketNum are separate int counts; nothing here stops fTicketNum from
        /// being larger than fTicketCount.
        /// </summary>
        private int _fTicketCount = 0;
        public int fTicketCount
        {
            get { return _fTicketCount; }
            set { _fTicketCount = value; }
        }
        /// <summary>
        /// The effect window is kept as two strings with no format check, so ordering by date needs
        /// parsing first.
        /// </summary>
        private string _fEffectEndTime = string.Empty;
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }
        private string _fEffectStartTime = string.Empty;
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }
        private long _fOriginalMoney = 0;
         /// <summary>
        /// 原价
        /// </summary>
        public long fOriginalMoney
        {
            get { return _fOriginalMoney; }
            set { _fOriginalMoney = value; }
        }
        private int _fTicketNum = 0;
        /// <summary>
        /// 剩余原价次数
        /// </summary>
        public int fTicketNum
        {
            get { return _fTicketNum; }
            set { _fTicketNum = value; }
        }
    }
}
