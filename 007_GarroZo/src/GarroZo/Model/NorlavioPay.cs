/*
 * Describes the nested reply of a shop money-check statistics query. CYShopCheckMoneyRet carries
 * resultCode, logicCode and resultMsg beside basePlatformResponseData, which leads through
 * baseMapResponse and rows to one ShopCheckMoneyRetInfo holding the report. That report combines
 * per-order-type and per-pay-type totals with one result object per business category, and most of
 * those break their figures down by payment mode through CashCheckPayMode lists. Every class is a
 * plain property bag with no logic. All reference fields start as empty strings, empty lists or
 * new objects, so a freshly built reply can be read end to end without null checks unless a setter
 * is given null.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// Outer envelope whose resultCode, logicCode and resultMsg are kept as strings exactly as
    /// assigned and are not interpreted here, so any success test belongs to the caller.
    /// </summary>
    public class CYShopCheckMoneyRet
    {
        /// <summary>
        /// BasePlatformResponseData
        /// </summary>
        public ShopCheckMoneyRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }
        /// <summary>
        /// resultCode
        /// </summary>
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// logicCode
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
        /// <summary>
        /// resultMsg
        /// </summary>
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }

        /// <summary>
        /// The whole chain down to ShopCheckMoneyRetInfo is created eagerly, so
        /// basePlatformResponseData.baseMapResponse.rows is non-null on a new instance; if a
        /// deserializer leaves the payload unset, the reply reads as an all-empty report instead of
        /// failing.
        /// </summary>
        private ShopCheckMoneyRetData _basePlatformResponseData = new ShopCheckMoneyRetData();
        private string _resultCode = string.Empty;
        private string _logicCode = string.Empty;
        private string _resultMsg = string.Empty;
    }

    /// <summary>
    /// Adds no data of its own and is one level of the nesting; renaming or removing it changes the
    /// property path that callers walk.
    /// </summary>
    public class ShopCheckMoneyRetData
    {
        /// <summary>
        /// baseMapResponse
        /// </summary>
        public ShopCheckMoneyRetDataRows baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
        private ShopCheckMoneyRetDataRows _baseMapResponse = new ShopCheckMoneyRetDataRows();
    }
    public class ShopCheckMoneyRetDataRows
    {
        public ShopCheckMoneyRetInfo rows
        {
            // Despite the plural name, rows holds one ShopCheckMoneyRetInfo, not a collection, so
            // a payload carrying an array at this point would not fit this type.
            get { return _rows; }
            set { _rows = value; }
        }
        private ShopCheckMoneyRetInfo _rows = new ShopCheckMoneyRetInfo();
    }
    #region Member
    /// <summary>
    /// Report body whose figures come in two shapes. orderTypeList and payTypeList hold long counts
    /// and money, while the per-category count properties, income and the result objects keep their
    /// figures as strings, so callers mixing the two must parse the string side first.
    /// totalCashMoney is the only long total placed directly on this class.
    /// </summary>
    public class ShopCheckMoneyRetInfo
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string shopName
        {
            get { return _shopName; }
            set { _shopName = value; }
        }
        /// <summary>
        /// 统计开始时间
        /// </summary>
        public string startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// 统计结束时间
        /// </summary>
        public string endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public string operTime
        {
            get { return _operTime; }
            set { _operTime = value; }
        }
        /// <summary>
        /// 订单类型统计
        /// 会员充值9
        /// 会员消费赠送3
        /// 会员消费商品4
        /// 会员项目充值12
        /// 会员项目消费2
        /// </summary>
        public List<ShopCashCheckStatisticResultInfo> orderTypeList
        {
            // Each element pairs one fOrderType with its count and money. The numbers in the
            // summary above are not enforced: fOrderType is a free string, and the list may hold
            // any order types, in any order, including duplicates.
            get { return _orderTypeList; }
            set { _orderTypeList = value; }
        }
        /// <summary>
        /// 支付方式统计
        /// 消费单19
        /// 大篷充值单1
        /// 项目消费单2
        /// 会员商品消费单4
        /// 卡券兑换单6
        /// 会员消费赠送单9
        /// 项目充值12
        /// </summary>
        public List<ShopCashPayTypeListResultInfo> payTypeList
        {
            // Each element carries fOrderType, fPayType, fPayName and fOptType together with its
            // totals, so one order type can appear in several elements, for example once per
            // payment mode and direction; nothing here sums them back into orderTypeList.
            get { return _payTypeList; }
            set { _payTypeList = value; }
        }
        /// <summary>
        /// 现金合计
        /// </summary>
        public long totalCashMoney
        {
            // A long starting at 0, so an unset total cannot be told apart from a genuine zero;
            // the unit of the money value is not fixed by this class.
            get { return _totalCashMoney; }
            set { _totalCashMoney = value; }
        }
        /// <summary>
        /// 充值合计笔数
        /// </summary>
        public string rechargeMoneyCount
        {
            // This count and the other category counts, including consumeSuperCardCount, are
            // strings that start empty rather than as "0", so a caller converting them must handle
            // the unset case before parsing.
            get { return _rechargeMoneyCount; }
            set { _rechargeMoneyCount = value; }
        }
        /// <summary>
        /// 赠送消费合计笔数
        /// </summary>
        public string consumeGiftCount
        {
            get { return _consumeGiftCount; }
            set { _consumeGiftCount = value; }
        }
        /// <summary>
        /// 会员商品销售单合计笔数
        /// </summary>
        public string consumeGoodsCount
        {
            get { return _consumeGoodsCount; }
            set { _consumeGoodsCount = value; }
        }
        /// <summary>
        /// 矫正游戏充值合计笔数
        /// </summary>
        public string itemRechargeCount
        {
            get { return _itemRechargeCount; }
            set { _itemRechargeCount = value; }
        }
        /// <summary>
        /// 矫正游戏消费合计笔数
        /// </summary>
        public string itemConsumeCount
        {
            get { return _itemConsumeCount; }
            set { _itemConsumeCount = value; }
        }
		 /// <summary>
        /// 超级会员卡充值统计
        /// </summary>
        public string consumeSuperCardCount
        {
            get { return _consumeSuperCardCount; }
            set { _consumeSuperCardCount = value; }
        }
		
        /// <summary>
        /// 会员充值结果
        /// </summary>
        public RechargeMoneyResultInfo rechargeMoneyResult
        {
            // RechargeMoneyResultInfo is shared by rechargeMoneyResult, consumeGoodsResult,
            // consumeGiftResult, itemRechargeResult and consumeSuperCardResult, so a member added
            // to it appears in all five categories; each property starts with its own instance, so
            // writing to one does not change another.
            get { return _rechargeMoneyResult; }
            set { _rechargeMoneyResult = value; }
        }
        /// <summary>
        /// 会员商品销售退货结果
        /// </summary>
        public RechargeMoneyResultInfo consumeGoodsResult
        {
            get { return _consumeGoodsResult; }
            set { _consumeGoodsResult = value; }
        }
        /// <summary>
        /// 赠送消费退货结果
        /// </summary>
        public RechargeMoneyResultInfo consumeGiftResult
        {
            get { return _consumeGiftResult; }
            set { _consumeGiftResult = value; }
        }
        /// <summary>
        /// 矫正游戏充值/退款结果
        /// </summary>
        public RechargeMoneyResultInfo itemRechargeResult
        {
            get { return _itemRechargeResult; }
            set { _itemRechargeResult = value; }
        }
        /// <summary>
        /// 大篷车游戏消费/退款/折返结果
        /// </summary>
        public ItemConsumeResultInfo itemConsumeResult
        {
            // itemConsumeResult alone uses ItemConsumeResultInfo, which repeats
            // RechargeMoneyResultInfo's members and adds incomeNum and expenditureNum; the two are
            // unrelated types, so code that handles all categories together cannot treat this one
            // as a RechargeMoneyResultInfo.
            get { return _itemConsumeResult; }
            set { _itemConsumeResult = value; }
        }
		/// <summary>
        /// 超级会员卡消费/退款结果
        /// </summary>
        public RechargeMoneyResultInfo consumeSuperCardResult
        {
            get { return _consumeSuperCardResult; }
            set { _consumeSuperCardResult = value; }
        }
		
        /// <summary>
        /// 兑换卷积分商品
        /// </summary>
        public CostResultInfo costResult
        {
            // costResult carries only a payment-mode breakdown and retreatCardResult only a count
            // and an amount, so these two categories lack the income and expenditure split that
            // the others have.
            get { return _costResult; }
            set { _costResult = value; }
        }
        /// <summary>
        /// 兑换卷退款
        /// </summary>
        public RetreatCardResultInfo retreatCardResult
        {
            get { return _retreatCardResult; }
            set { _retreatCardResult = value; }
        }
        /// <summary>
        /// 收入
        /// </summary>
        public string income
        {
            // Kept as a string like the category figures, unlike the long totalCashMoney above.
            get { return _income; }
            set { _income = value; }
        }

        private string _shopName = string.Empty;
        private string _startTime = string.Empty;
        private string _endTime = string.Empty;
        private string _operId = string.Empty;
        private string _operName = string.Empty;
        private string _operTime = string.Empty;
        private List<ShopCashCheckStatisticResultInfo> _orderTypeList = new List<ShopCashCheckStatisticResultInfo>();
        private List<ShopCashPayTypeListResultInfo> _payTypeList = new List<ShopCashPayTypeListResultInfo>();
        private long _totalCashMoney = 0;
        private string _rechargeMoneyCount = string.Empty;
        private string _consumeGiftCount = string.Empty;
        private string _consumeGoodsCount = string.Empty;
        private string _itemRechargeCount = string.Empty;
        private string _itemConsumeCount = string.Empty;
        private string _consumeSuperCardCount = string.Empty;
        private RechargeMoneyResultInfo _rechargeMoneyResult = new RechargeMoneyResultInfo();
        private RechargeMoneyResultInfo _consumeGoodsResult = new RechargeMoneyResultInfo();
        private RechargeMoneyResultInfo _consumeGiftResult = new RechargeMoneyResultInfo();
        private RechargeMoneyResultInfo _itemRechargeResult = new RechargeMoneyResultInfo();
        private ItemConsumeResultInfo _itemConsumeResult = new ItemConsumeResultInfo();
        private CostResultInfo _costResult = new CostResultInfo();
        private RetreatCardResultInfo _retreatCardResult = new RetreatCardResultInfo();
        private string _income = string.Empty;
        /// <summary>
        /// Declared after _income, out of step with the property order; the order has no effect
        /// because each initializer stands alone.
        /// </summary>
        private RechargeMoneyResultInfo _consumeSuperCardResult = new RechargeMoneyResultInfo();
    }
    /// <summary>
    /// 统计结果
    /// </summary>
    public class RechargeMoneyResultInfo
    {
        /// <summary>
        /// 付款方式统计
        /// </summary>
        public List<CashCheckPayMode> paymodeList
        {
            // Breaks the category down by payment mode; nothing ties the payCount and payMoney
            // values in this list to the income and expenditure figures beside it, so callers
            // cannot assume they agree.
            get { return _paymodeList; }
            set { _paymodeList = value; }
        }
        /// <summary>
        /// 减少笔数
        /// </summary>
        public string incomeCount
        {
            // All four figures are strings, and the count and money for each direction are
            // separate properties that are not checked against each other.
            get { return _incomeCount; }
            set { _incomeCount = value; }
        }
        /// <summary>
        /// 减少金额
        /// </summary>
        public string incomeMoney
        {
            get { return _incomeMoney; }
            set { _incomeMoney = value; }
        }
        /// <summary>
        /// 支出笔数
        /// </summary>
        public string expenditureCount
        {
            get { return _expenditureCount; }
            set { _expenditureCount = value; }
        }
        /// <summary>
        /// 支出金额
        /// </summary>
        public string expenditureMoney
        {
            get { return _expenditureMoney; }
            set { _expenditureMoney = value; }
        }

        private List<CashCheckPayMode> _paymodeList = new List<CashCheckPayMode>();
        private string _incomeCount = string.Empty;
        private string _incomeMoney = string.Empty;
        private string _expenditureCount = string.Empty;
        private string _expenditureMoney = string.Empty;
    }
    /// <summary>
    /// 付款方式统计
    /// </summary>
    public class CashCheckPayMode
    {
        /// <summary>
        /// 付款方式类型
        /// </summary>
        public string payType
        {
            // This per-mode entry stores payCount and payMoney as strings, unlike
            // ShopCashPayTypeListResultInfo, which holds its counts and money as long, so the same
            // kind of figure needs parsing here but not there.
            get { return _payType; }
            set { _payType = value; }
        }
        /// <summary>
        /// 笔数
        /// </summary>
        public string payCount
        {
            get { return _payCount; }
            set { _payCount = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public string payMoney
        {
            get { return _payMoney; }
            set { _payMoney = value; }
        }

        private string _payType = string.Empty;
        private string _payCount = string.Empty;
        private string _payMoney = string.Empty;
    }
    /// <summary>
    /// 大篷车游戏消费/退款
    /// </summary>
    public class ItemConsumeResultInfo
    {
        /// <summary>
        /// 折返笔数
        /// </summary>
        public string expenditureNum
        {
            // expenditureNum and incomeNum sit beside expenditureCount and incomeCount; the four
            // are independent strings, and this class does not derive one from another.
            get { return _expenditureNum; }
            set { _expenditureNum = value; }
        }
        /// <summary>
        /// 折返次数
        /// </summary>
        public string incomeNum
        {
            get { return _incomeNum; }
            set { _incomeNum = value; }
        }
        /// <summary>
        /// 付款方式统计
        /// </summary>
        public List<CashCheckPayMode> paymodeList
        {
            get { return _paymodeList; }
            set { _paymodeList = value; }
        }
        /// <summary>
        /// 减少笔数
        /// </summary>
        public string incomeCount
        {
            get { return _incomeCount; }
            set { _incomeCount = value; }
        }
        /// <summary>
        /// 减少金额
        /// </summary>
        public string incomeMoney
        {
            get { return _incomeMoney; }
            set { _incomeMoney = value; }
        }
        /// <summary>
        /// 支出笔数
        /// </summary>
        public string expenditureCount
        {
            get { return _expenditureCount; }
            set { _expenditureCount = value; }
        }
        /// <summary>
        /// 支出金额
        /// </summary>
        public string expenditureMoney
        {
            get { return _expenditureMoney; }
            set { _expenditureMoney = value; }
        }

        private List<CashCheckPayMode> _paymodeList = new List<CashCheckPayMode>();
        private string _incomeCount = string.Empty;
        private string _incomeMoney = string.Empty;
        private string _incomeNum = string.Empty;
        private string _expenditureCount = string.Empty;
        private string _expenditureMoney = string.Empty;
        private string _expenditureNum = string.Empty;
    }
    /// <summary>
    /// Holds only a payment-mode list; with no counts or amounts of its own, any total for this
    /// category has to be summed by the caller from the CashCheckPayMode entries.
    /// </summary>
    public class CostResultInfo
    {
        /// <summary>
        /// 付款方式统计
        /// </summary>
        public List<CashCheckPayMode> paymodeList
        {
            get { return _paymodeList; }
            set { _paymodeList = value; }
        }
        private List<CashCheckPayMode> _paymodeList = new List<CashCheckPayMode>();
    }
    /// <summary>
    /// Two string figures with no payment-mode breakdown, the reverse of CostResultInfo.
    /// </summary>
    public class RetreatCardResultInfo
    {
        /// <summary>
        /// 兑换卷兑换总数
        /// </summary>
        public string retreatCardCount
        {
            get { return _retreatCardCount; }
            set { _retreatCardCount = value; }
        }
        /// <summary>
        /// 兑换卷兑换总金额
        /// </summary>
        public string retreatCardMoney
        {
            get { return _retreatCardMoney; }
            set { _retreatCardMoney = value; }
        }

        private string _retreatCardCount = string.Empty;
        private string _retreatCardMoney = string.Empty;
    }
    /// <summary>
    /// 订单类型统计
    /// </summary>
    public class ShopCashCheckStatisticResultInfo
    {
        /// <summary>
        /// Element type of orderTypeList. fTotalCount and fTotalMoney are long and start at 0, so
        /// unlike the string figures elsewhere in this file they never need parsing, and an absent
        /// value reads as zero.
        /// </summary>
        public string fOrderType
        {
            get { return _fOrderType; }
            set { _fOrderType = value; }
        }
        public long fTotalCount
        {
            get { return _fTotalCount; }
            set { _fTotalCount = value; }
        }
        public long fTotalMoney
        {
            get { return _fTotalMoney; }
            set { _fTotalMoney = value; }
        }

        private string _fOrderType = string.Empty;
        private long _fTotalCount = 0;
        private long _fTotalMoney = 0;

    }
    /// <summary>
    /// 支付方式统计
    /// </summary>
    public class ShopCashPayTypeListResultInfo
    {
        /// <summary>
        /// 订单类型
        /// </summary>
        public string fOrderType
        {
            get { return _fOrderType; }
            set { _fOrderType = value; }
        }
        /// <summary>
        /// 付款方式类型
        /// </summary>
        public string fPayType
        {
            get { return _fPayType; }
            set { _fPayType = value; }
        }
        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string fPayName
        {
            get { return _fPayName; }
            set { _fPayName = value; }
        }
        /// <summary>
        /// 支付进出类型
        /// 收入,支出
        /// </summary>
        public string fOptType
        {
            // Marks direction as a free string. The summary names income and expenditure, but no
            // value is checked here, so filters comparing it must match whatever text is stored.
            get { return _fOptType; }
            set { _fOptType = value; }
        }
        public long fTotalCount
        {
            get { return _fTotalCount; }
            set { _fTotalCount = value; }
        }
        public long fTotalMoney
        {
            get { return _fTotalMoney; }
            set { _fTotalMoney = value; }
        }

        private string _fOrderType = string.Empty;
        private string _fPayType = string.Empty;
        private string _fPayName = string.Empty;
        private string _fOptType = string.Empty;
        private long _fTotalCount = 0;
        private long _fTotalMoney = 0;
    }
    #endregion
}
