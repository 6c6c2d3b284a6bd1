/*
 * Response shapes for three refund calls: a search, a confirmation and a detail query. Each
 * top-level class carries the same resultCode, logicCode and resultMsg strings plus a
 * basePlatformResponseData object. Its baseMapResponse holds the payload: a ResultModel for the
 * search, a single RechargeBackInfo for the confirmation, and a list of RechargeBackDetail for the
 * details. Every nested object and list is created in its field initializer, so a chain such as
 * basePlatformResponseData.baseMapResponse.memberInfo can be walked on a fresh instance.
 * RechargeBackInfo is one wide record whose fields the inline section comments group into card,
 * refund-listing, refund-record, write-off and member-refund sets.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 退款检索
    /// </summary>
    public class RechargeBackRet
    {
        /// <summary>
        /// The search payload sits two levels down, at basePlatformResponseData.baseMapResponse.
        /// Both levels are pre-created, so reading them gives null only if a caller has assigned
        /// null.
        /// </summary>
        private RechargeBackRetData _basePlatformResponseData = new RechargeBackRetData();
        /// <summary>
        /// 退款检索数据
        /// </summary>
        public RechargeBackRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        /// <summary>
        /// This defaults to an empty string, so an envelope that was never filled cannot be told
        /// apart from one with a blank code.
        /// </summary>
        private string _resultCode = string.Empty;
        /// <summary>
        /// 结果码
        /// </summary>
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        /// <summary>
        /// This is held separately from resultCode. The two are independent strings and nothing
        /// here derives one from the other.
        /// </summary>
        private string _logicCode = string.Empty;
        /// <summary>
        ///结果码
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultMsg = string.Empty;  //返回信息
        /// <summary>
        /// 返回信息
        /// </summary>
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }

    /// <summary>
    /// 退款检索结果数据
    /// </summary>
    public class RechargeBackRetData
    {
        /// <summary>
        /// Search payload: a ResultModel that holds the package prepayment list and a member
        /// record, created empty with this wrapper.
        /// </summary>
        private ResultModel _baseMapResponse = new ResultModel();
        public ResultModel baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }

    /// <summary>
    /// 退款确认返回
    /// </summary>
    public class RechargeBackContirmRet
    {
        /// <summary>
        /// Confirmation envelope with the same three status strings as the search envelope but a
        /// different payload type, so a reader must pick the class that matches the call.
        /// </summary>
        private RechargeBackContirmRetData _basePlatformResponseData = new RechargeBackContirmRetData();
        /// <summary>
        /// 退款检索数据
        /// </summary>
        public RechargeBackContirmRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        private string _resultCode = string.Empty;
        /// <summary>
        /// 结果码
        /// </summary>
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        private string _logicCode = string.Empty;
        /// <summary>
        ///结果码
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultMsg = string.Empty;  //返回信息
        /// <summary>
        /// 返回信息
        /// </summary>
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }

    /// <summary>
    /// 退款确认返回
    /// </summary>
    public class RechargeBackContirmRetData
    {
        /// <summary>
        /// The confirmation payload is a single RechargeBackInfo object, not a list, created empty
        /// together with the wrapper.
        /// </summary>
        private RechargeBackInfo _baseMapResponse = new RechargeBackInfo();
        /// <summary>
        /// 退款确认返回
        /// </summary>
        public RechargeBackInfo baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }

    /// <summary>
    /// 退款单明细返回
    /// </summary>
    public class RechargeBackDatailRet
    {
        /// <summary>
        /// Detail envelope with the same status strings as the others; its payload is a list of
        /// detail rows.
        /// </summary>
        private RechargeBackDatailRetData _basePlatformResponseData = new RechargeBackDatailRetData();
        /// <summary>
        /// 退款检索数据
        /// </summary>
        public RechargeBackDatailRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        private string _resultCode = string.Empty;
        /// <summary>
        /// 结果码
        /// </summary>
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        private string _logicCode = string.Empty;
        /// <summary>
        ///结果码
        /// </summary>
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultMsg = string.Empty;  //返回信息
        /// <summary>
        /// 返回信息
        /// </summary>
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }

    /// <summary>
    /// 退款单明细返回数据
    /// </summary>
    public class RechargeBackDatailRetData
    {
        /// <summary>
        /// This starts as an empty list, so a detail response with no rows loops zero times and
        /// never needs a null check.
        /// </summary>
        private List<RechargeBackDetail> _baseMapResponse = new List<RechargeBackDetail>();
        /// <summary>
        /// 退款单明细返回
        /// </summary>
        public List<RechargeBackDetail> baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }


    /// <summary>
    /// Search payload pairing a list of package prepayment records with one RechargeBackInfo that
    /// serves as member information. Both start as fresh empty instances.
    /// </summary>
    public class ResultModel
    {
        private List<RechargeBackPlanInFo> _rechargeList = new List<RechargeBackPlanInFo>();
        /// <summary>
        /// 套餐的预交金信息
        /// </summary>
        public List<RechargeBackPlanInFo> rechargeList
        {
            get { return _rechargeList; }
            set { _rechargeList = value; }
        }

        /// <summary>
        /// Member data reuses the wide RechargeBackInfo type rather than a dedicated member type,
        /// so member details are read through that class's properties.
        /// </summary>
        private RechargeBackInfo _memberInfo = new RechargeBackInfo();
        /// <summary>
        /// 会员信息
        /// </summary>
        public RechargeBackInfo memberInfo
        {
            get { return _memberInfo; }
            set { _memberInfo = value; }
        }
    }

    /// <summary>
    /// Wide record whose numeric values come in mixed types. Face value is long; cost and item id
    /// are int; fMoney, revokeMoney, balance, realRetreatMoney and fGoodsPrice are double;
    /// retreatMoney, fPrice, retreatPreSalePrice, hedgingRetreatCardMoney and cardReaminMoney are
    /// strings. Comparing or summing across these groups needs conversion or parsing first. Every
    /// string starts empty, every number at 0, and every list as an empty list.
    /// </summary>
    public class RechargeBackInfo
    {
        private string _fCardCode = string.Empty;  //卡号
        /// <summary>
        /// This is stored as a long while the balance fields are double, so combining it with
        /// fMoney promotes it to double.
        /// </summary>
        private long _fCardFaceValue = 0; //卡面值
        private string _fCardProductId = string.Empty;//套餐id
        private int _fCardType = 0;    //卡类型
        /// <summary>
        /// This is an int, so any fractional amount cannot be held here.
        /// </summary>
        private int _fCost = 0;        //工本费
        private string _fDarkCode = string.Empty; //暗码
        private string _fDefinedCard = string.Empty; //定制值
        private string _fEffectiveTime = string.Empty; //卡有效时间
        private string _fIsEcard = string.Empty; //1：电子卡、2：磁卡
        private int _fItemId = 0; //项目Id
        private double _fMoney = 0;   //套餐余额
        private string _fPrice = string.Empty; //项目单价
        private string _fProjectId = string.Empty; //服务会所Id
        private string _fProjectName = string.Empty; //服务会所名
        private string _fResourceType = string.Empty;//来源0：微信 1：实体1
        private string _fState = string.Empty; //生成状态
        private string _fUseType = string.Empty; //类型
        private string _fId = string.Empty; //卡Id


        /// <summary>
        /// The retreat fields are strings, including retreatMoney and retreatPreSalePrice, so they
        /// keep whatever text they were given.
        /// </summary>
        private string _retreatCardCode = string.Empty; //退款的套餐卡号
        private string _retreatCardProductName = string.Empty; //退款卡套餐名
        private string _retreatId = string.Empty; //退款记录Id
        private string _retreatMoney = string.Empty; //退款的套餐金额
        private string _retreatOperCode = string.Empty; //操作员编号
        private string _retreatPreSalePrice = string.Empty; //原销售价格

        private string _fCusCode = string.Empty; //客户号
        private string _fCusName = string.Empty;  //客户姓名
        private string _fPhone = string.Empty; //手机号
        private string _fShopId = string.Empty; //店铺Id
        private string _fUserName = string.Empty; //会员预存记录操作人员名称

        /// <summary>
        /// This backs fOperatorId. operId has its own field, _operId, so setting one operator id
        /// leaves the other unchanged.
        /// </summary>
        private string _fOperatorId = string.Empty;
        private string _fMakeBatchId = string.Empty;  //制卡批次Id
        private string _fMakeTime = string.Empty; //制卡时间
        private string _fOrgId = string.Empty; //相关单位Id
        private string _fPassword = string.Empty; //卡内置密码
        private string _fSendCardBatchId = string.Empty; //发卡批次Id

        /// <summary>
        /// The write-off fields are all strings, including the refunded amount in
        /// _hedgingRetreatCardMoney.
        /// </summary>
        private string _hedgingId = string.Empty; //冲账编号
        private string _hedgingTime = string.Empty; //冲账时间
        /// <summary>
        /// This is separate from retreatOperCode and cusCode, even though all three hold an
        /// operator code. Each property reads only its own field.
        /// </summary>
        private string _hedgingOperCode = string.Empty; //操作员编号
        private string _hedgingCusCode = string.Empty; //客户账号
        private string _hedgingPhone = string.Empty; //客户联系方式
        private string _hedgingCardCode = string.Empty; //会员卡号
        private string _hedgingRetreatCardMoney = string.Empty; //退款充值金额
        private string _cardReaminMoney = string.Empty; //卡内剩余金额
        private string _memberId = string.Empty;    //会员id
        /// <summary>
        /// phone, fPhone and hedgingPhone are three independent fields, and none is copied from the
        /// others.
        /// </summary>
        private string _phone = string.Empty;      //会员手机号
        private string _name = string.Empty;       //会员姓名
        private string _orderNum = string.Empty;  //单号
        private string _time = string.Empty;      //系统时间
        private string _operName = string.Empty;  //操作人姓名
        private string _cusCode = string.Empty;   //操作人编号
        private double _revokeMoney = 0;  //退款金额
        private double _balance = 0;   //会员账号剩余
        private string _fPackageName = string.Empty; //销售套餐名
        private string _cusPackageId = string.Empty;//销售项目
        private double _fGoodsPrice = 0;  //项目售价
        /// <summary>
        /// This is an int defaulting to 0, unlike the string payment-type codes on CouponInfo.
        /// </summary>
        private int _payType = 0;
        /// <summary>
        /// This is held apart from revokeMoney. Both are doubles starting at 0, and nothing here
        /// derives one from the other.
        /// </summary>
        private double _realRetreatMoney = 0;
        private string _operId = string.Empty;
        /// <summary>
        /// This starts as an empty list, so code that prints tickets can iterate it without a null
        /// check.
        /// </summary>
        private List<PayPrintTicketBean> _payToTicketInfo = new List<PayPrintTicketBean>();//打印$列表
        /// <summary>
        /// The default "0" is a string, so checks against it compare text, and a value such as "00"
        /// or " 0" does not match.
        /// </summary>
        private string _isPrint = "0";//0:开启打印 1:打印
        /// <summary>
        /// This starts empty. Like the other list properties, its setter swaps the reference rather
        /// than merging entries.
        /// </summary>
        private List<PayTypeInfo> _payList = new List<PayTypeInfo>();//支付方式金额
        /// <summary>
        /// This is a separate field from _retreatId, even though both properties describe a refund
        /// record id.
        /// </summary>
        private string _fReturnedId = "";

        /// <summary>
        /// 退款记录Id
        /// </summary>
        public string fReturnedId
        {
            get { return _fReturnedId; }
            set { _fReturnedId = value; }
        }

        /// <summary>
        /// 支付方式系列$
        /// </summary>
        public List<PayPrintTicketBean> payToTicketInfo
        {
            get { return _payToTicketInfo; }
            // Assigning through the setter replaces the whole list reference, so entries added to
            // a list held earlier no longer appear here.
            set { _payToTicketInfo = value; }
        }

        /// <summary>
        /// 0:开启打印 1:打印
        /// </summary>
        public string isPrint
        {
            get { return _isPrint; }
            set { _isPrint = value; }
        }

        /// <summary>
        /// 支持方式系列
        /// </summary>
        public List<PayTypeInfo> payList
        {
            get { return _payList; }
            set { _payList = value; }
        }
  //套餐退款字段
        /// <summary>
        /// 卡号
        /// </summary>
        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }
        /// 卡面值
        /// </summary>
        public long fCardFaceValue
        {
            // This is a long, so it holds only whole values.
            get { return _fCardFaceValue; }
            set { _fCardFaceValue = value; }
        }
        /// 所属套餐
        /// </summary>
        public string fCardProductId
        {
            get { return _fCardProductId; }
            set { _fCardProductId = value; }
        }
        /// 卡类型
        /// </summary>
        public int fCardType
        {
            get { return _fCardType; }
            set { _fCardType = value; }
        }
        /// 工本费
        /// </summary>
        public int fCost
        {
            get { return _fCost; }
            set { _fCost = value; }
        }
        /// 套餐暗码
        /// </summary>
        public string fDarkCode
        {
            get { return _fDarkCode; }
            set { _fDarkCode = value; }
        }
        /// 定制值
        /// </summary>
        public string fDefinedCard
        {
            get { return _fDefinedCard; }
            set { _fDefinedCard = value; }
        }
        /// 有效时间
        /// </summary>
        public string fEffectiveTime
        {
            get { return _fEffectiveTime; }
            set { _fEffectiveTime = value; }
        }
        /// 1：电子卡、2：磁卡
        /// </summary>
        public string fIsEcard
        {
            get { return _fIsEcard; }
            set { _fIsEcard = value; }
        }
        /// 项目Id
        /// </summary>
        public int fItemId
        {
            get { return _fItemId; }
            set { _fItemId = value; }
        }
        /// 余额
        /// </summary>
        public double fMoney
        {
            // This is a double, unlike the string amounts in the refund-listing section.
            get { return _fMoney; }
            set { _fMoney = value; }
        }
        /// 项目单价
        /// </summary>
        public string fPrice
        {
            get { return _fPrice; }
            // This is a string, while fGoodsPrice below is a double, so comparing the two prices
            // needs fPrice parsed first.
            set { _fPrice = value; }
        }
        /// 服务会所Id
        /// </summary>
        public string fProjectId
        {
            get { return _fProjectId; }
            set { _fProjectId = value; }
        }
        /// 服务会所名
        /// </summary>
        public string fProjectName
        {
            get { return _fProjectName; }
            set { _fProjectName = value; }
        }
        /// 牌状态
        /// </summary>
        public string fState
        {
            get { return _fState; }
            set { _fState = value; }
        }
        /// 来源0：微信 1：实体1
        /// </summary>
        public string fResourceType
        {
            get { return _fResourceType; }
            set { _fResourceType = value; }
        }
        /// 类型
        /// </summary>
        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }
        /// 卡Id
        /// </summary>
        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }

//退款检索返回列表字段
        /// <summary>
        /// 套餐
        /// </summary>
        public string retreatCardCode
        {
            get { return _retreatCardCode; }
            set { _retreatCardCode = value; }
        }
        /// 卡面
        /// </summary>
        public string retreatCardProductName
        {
            get { return _retreatCardProductName; }
            set { _retreatCardProductName = value; }
        }
        /// 退款记录Id
        /// </summary>
        public string retreatId
        {
            get { return _retreatId; }
            set { _retreatId = value; }
        }
        /// 退款的套餐金额
        /// </summary>
        public string retreatMoney
        {
            get { return _retreatMoney; }
            // This amount is a string, so it must be parsed before it can be compared with the
            // double refund fields.
            set { _retreatMoney = value; }
        }
        /// 操作员编码
        /// </summary>
        public string retreatOperCode
        {
            get { return _retreatOperCode; }
            set { _retreatOperCode = value; }
        }
        /// 原销售价格
        /// </summary>
        public string retreatPreSalePrice
        {
            get { return _retreatPreSalePrice; }
            set { _retreatPreSalePrice = value; }
        }
        

//退款记录字段
        /// <summary>
        /// 客户号
        /// </summary>
        public string fCusCode
        {
            get { return _fCusCode; }
            set { _fCusCode = value; }
        }
        /// 客户姓名
        /// </summary>
        public string fCusName
        {
            get { return _fCusName; }
            set { _fCusName = value; }
        }
        /// 操作员Id
        /// </summary>
        public string fOperatorId
        {
            // This is independent of operId; both must be set if both are read.
            get { return _fOperatorId; }
            set { _fOperatorId = value; }
        }
        /// 会员预存记录操作人员名称
        /// </summary>
        public string fUserName
        {
            get { return _fUserName; }
            set { _fUserName = value; }
        }
        /// 商品售价
        /// </summary>
        public double fGoodsPrice
        {
            // This is a double starting at 0.
            get { return _fGoodsPrice; }
            set { _fGoodsPrice = value; }
        }
        /// 手机号
        /// </summary>
        public string fPhone
        {
            get { return _fPhone; }
            set { _fPhone = value; }
        }
        /// 店铺Id
        /// </summary>
        public string fShopId
        {
            get { return _fShopId; }
            set { _fShopId = value; }
        }
        /// 制卡批次Id
        /// </summary>
        public string fMakeBatchId
        {
            get { return _fMakeBatchId; }
            set { _fMakeBatchId = value; }
        }
        /// 制卡时间
        /// </summary>
        public string fMakeTime
        {
            get { return _fMakeTime; }
            set { _fMakeTime = value; }
        }
        /// 相关单位Id
        /// </summary>
        public string fOrgId
        {
            get { return _fOrgId; }
            set { _fOrgId = value; }
        }
        /// 卡内置密码
        /// </summary>
        public string fPassword
        {
            get { return _fPassword; }
            set { _fPassword = value; }
        }
        /// 发卡批次Id
        /// </summary>
        public string fSendCardBatchId
        {
            get { return _fSendCardBatchId; }
            set { _fSendCardBatchId = value; }
        }
        /// 操作员Id
        /// </summary>
        public string operId
        {
            // This reads _operId, not _fOperatorId.
            get { return _operId; }
            set { _operId = value; }
        }

        /// 冲账编号
        /// </summary>
        public string hedgingId
        {
            get { return _hedgingId; }
            set { _hedgingId = value; }
        }
        /// 冲账时间
        /// </summary>
        public string hedgingTime
        {
            get { return _hedgingTime; }
            set { _hedgingTime = value; }
        }
        /// 操作员编号
        /// </summary>
        public string hedgingOperCode
        {
            get { return _hedgingOperCode; }
            set { _hedgingOperCode = value; }
        }
        /// 客户账号
        /// </summary>
        public string hedgingCusCode
        {
            get { return _hedgingCusCode; }
            set { _hedgingCusCode = value; }
        }
        /// 客户联系方式
        /// </summary>
        public string hedgingPhone
        {
            get { return _hedgingPhone; }
            set { _hedgingPhone = value; }
        }
        /// 会员卡号
        /// </summary>
        public string hedgingCardCode
        {
            get { return _hedgingCardCode; }
            set { _hedgingCardCode = value; }
        }
        /// 退款充值金额
        /// </summary>
        public string hedgingRetreatCardMoney
        {
            get { return _hedgingRetreatCardMoney; }
            // This is kept as text, so any arithmetic needs it parsed first.
            set { _hedgingRetreatCardMoney = value; }
        }
        /// 卡内剩余金额
        /// </summary>
        public string cardReaminMoney
        {
            get { return _cardReaminMoney; }
            // This is a string, while balance further down is a double; the two are separate
            // fields, and neither one updates the other.
            set { _cardReaminMoney = value; }
        }
        /// 获取支付方式数
        /// </summary>
        public int payType
        {
            // This is an int defaulting to 0, so an unset value reads as 0 rather than empty.
            get { return _payType; }
            set { _payType = value; }
        }

        /// 会员真实退款金额
        /// </summary>
        public double realRetreatMoney
        {
            // This is independent of revokeMoney and retreatMoney, and no code here keeps them in
            // step.
            get { return _realRetreatMoney; }
            set { _realRetreatMoney = value; }
        }

  //添加字段
        /// <summary>
        /// 销售套餐名
        /// </summary>
        public string fPackageName
        {
            get { return _fPackageName; }
            set { _fPackageName = value; }
        }

        /// <summary>
        /// 销售项目
        /// </summary>
        public string cusPackageId
        {
            get { return _cusPackageId; }
            set { _cusPackageId = value; }
        }
  //这里开始记录会员退款
        /// <summary>
        /// 会员id
        /// </summary>
        public string memberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 单号
        /// </summary>
        public string orderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }
        /// <summary>
        /// 系统时间
        /// </summary>
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// 操作人姓名
        /// </summary>
        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }
        /// <summary>
        /// 操作人编号
        /// </summary>
        public string cusCode
        {
            get { return _cusCode; }
            set { _cusCode = value; }
        }
        /// <summary>
        /// 退款金额
        /// </summary>
        public double revokeMoney
        {
            // This is a double starting at 0, unlike the string retreatMoney.
            get { return _revokeMoney; }
            set { _revokeMoney = value; }
        }
        /// <summary>
        /// 会员账号剩余
        /// </summary>
        public double balance
        {
            // This is a double starting at 0; cardReaminMoney holds a remaining amount as a string
            // in a separate field.
            get { return _balance; }
            set { _balance = value; }
        }
       
    }
}
