using Newtonsoft.Json;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// Configuration sent to the mobile ordering client. The merchant code and secret carry
    /// JsonIgnore so they stay out of the JSON output, while the other settings are serialized.
    /// </summary>
    public class PayConfigModel
    {
        /// <summary>
        /// Every default set here is what a client sees when the stored configuration leaves a
        /// field out, so changing a value changes behavior for all shops without that setting.
        /// </summary>
        public PayConfigModel()
        {
            // Kept as a string, not an int; "5504" is only the fallback used when nothing else is
            // configured.
            Port = "5504";
            ScanCodePayWay = "0";
            ScanCodeFastFoodMode = "1";
            ShopMode = "1";
            EnableEvmetorPay = true;
            // Starts as an empty string rather than null, so callers can compare or concatenate
            // without a null check.
            UUID = "";
            VersionCheck = true;
            IsEmpCheck = false;
            IsCanWxPay = true;
            IsCanMemberPay = true;
            IsOnlyPay = false;
            // Only takes effect when IsOnlyPay is true; with the default of false, this value goes
            // unused.
            DefaultPayWay = "WM";
            IsShowFav = true;
            IsShowRec = true;
            IsShowUnit = false;
            IsForcedAttention = false;
            IsShowTotalAmt = true;
            UIVersion = "0";
            ShowItemType = "0";
            IsPack = true;
            IsWxPayNoDiscount = false;
            EvmetorPayType = "1";
            DefaultDishImg = "";
            // 1 means within the rule, where a birthday is required; 2 means outside it.
            IsBirthdayChoice = 1;
            IsEnableWebSocket = false;
            IsMustLoginForOrder = false;
            // 0 turns the price tree on for the mobile side, and any other value turns it off, so
            // the default of 0 means it is enabled.
            SpecPriceCount = 0;

            DishCategoryLayout = "0";
            DishLayout = "0";
            DianCanTopImg = "0";
            DianCanLogo = "0";
            IntDucIsOpen = true;
            CbxMealboxSuit = false;
            EnableMPlus = true;
            DianCanChongZhiEvmetorPayType = "0";
            DianCanCanChongZhi = "1";
            EvmetorPayWxIsOpen = false;
            DianCanIsRecOrder = true;
            showMPrie = true;

            DianCanRemarkOptions = "";
            ShowGotoCheckOutBtn = false;
            IsShowPublicBehavior = false;
            // Both lists start empty, so code that reads the configuration can enumerate them
            // without a null check. UnneceTypes, PlanDiscountList and ICKey are not set here and
            // may be null.
            PayModelList = new List<MobilePayModel>();
            VoucherList = new List<VoucherInfo>();
        }
        /// <summary>
        /// 端口
        /// </summary>
        [JsonProperty("port")]
        public string Port { get; set; }
        /// <summary>
        /// 支付的商户号
        /// </summary>
        [JsonIgnore]
        public string EvmetorPayMerchantCode { get; set; }
        /// <summary>
        /// 支付的商户秘钥
        /// </summary>
        [JsonIgnore]
        public string EvmetorPayMerchantSecret { get; set; }
        /// <summary>
        /// 扫码点餐的支付方式（0-微信支付  1-卡扣）
        /// </summary>
        [JsonProperty("paymode")]
        public string ScanCodePayWay { get; set; }
        /// <summary>
        /// 点菜界面扫码按钮显示配置（0-始终显示  1-使用扫码后不显示）
        /// </summary>
        [JsonIgnore]
        public string ScanCodeShowType { get; set; }
        /// <summary>
        /// 快餐模式（0-统一结算  1-单独结算）
        /// </summary>
        [JsonProperty("fastmode")]
        public string ScanCodeFastFoodMode { get; set; }
        /// <summary>
        /// 门店类型（扫码点餐）（1-堂食  2-外卖）
        /// </summary>
        [JsonProperty("shopmode")]
        public string ShopMode { get; set; }
        /// <summary>
        /// 是否启用支付
        /// </summary>
        [JsonProperty("enablesisspay")]
        public bool EnableEvmetorPay { get; set; }
        /// <summary>
        /// Has no JsonProperty, so it serializes under its own name "UUID", unlike the lower-case
        /// names used for nearby fields.
        /// </summary>
        public string UUID { get; set; }
        /// <summary>
        /// 是否检查版本
        /// </summary>
        [JsonProperty("versioncheck")]
        public bool VersionCheck { get; set; }
        /// <summary>
        /// 不匹配的提示
        /// </summary>
        [JsonProperty("versionmsg")]
        public string VersionMessage { get; set; }
        /// <summary>
        /// 微信取餐提示
        /// </summary>
        [JsonProperty("qucantip")]
        public string QucanTip { get; set; }
        /// <summary>
        /// 权限 只查询当前登录员的订单
        /// </summary>
        [JsonProperty("isempcheck")]
        public bool IsEmpCheck { get; set; }
        /// <summary>
        /// 选菜界面不需要相关联的菜的 菜类别
        /// </summary>
        public List<string> UnneceTypes { get; set; }
        /// <summary>
        /// 是否启用微信支付
        /// </summary>
        [JsonProperty("IsCanWxPay")]
        public bool IsCanWxPay { get; set; }
        /// <summary>
        /// 是否启用会员卡支付
        /// </summary>
        [JsonProperty("IsCanMemberPay")]
        public bool IsCanMemberPay { get; set; }
        /// <summary>
        /// 是否启用只点菜不结账
        /// </summary>
        public bool IsOnlyPay { get; set; }
        /// <summary>
        /// 启用只点菜不结账后 默认支付方式
        /// </summary>
        public string DefaultPayWay { get; set; }
        /// <summary>
        /// 是否显示收藏
        /// </summary>
        public bool IsShowFav { get; set; }
        /// <summary>
        /// 是否显示推荐菜
        /// </summary>
        public bool IsShowRec { get; set; }
        /// <summary>
        /// 是否显示特殊做法
        /// </summary>
        public bool IsShowUnit { get; set; }
        /// <summary>
        /// 是否强制选特殊做法
        /// </summary>
        public bool IsForcedAttention { get; set; }
        /// <summary>
        /// 是否显示金额
        /// </summary>
        public bool IsShowTotalAmt { get; set; }
        /// <summary>
        /// 0是V7,1是V8
        /// </summary>
        public string UIVersion { get; set; }
        /// <summary>
        /// 菜品界面列表展示（0-文本列表 1-图片列表）
        /// </summary>
        public string ShowItemType { get; set; }
        /// <summary>
        /// 是否显示必点菜单
        /// </summary>
        public bool IsPack { get; set; }
        /// <summary>
        /// 微信支付是否打折
        /// </summary>
        public bool IsWxPayNoDiscount { get; set; }
        /// <summary>
        /// 微信支付sub_mch_id
        /// </summary>
        public string sub_mch_id { get; set; }
        /// <summary>
        /// 支付类型
        /// </summary>
        public string EvmetorPayType { get; set; }
        /// <summary>
        /// 默认菜品图片
        /// </summary>
        public string DefaultDishImg { get; set; }
        /// <summary>
        /// 1 规则内(必须有生日) 2 规则外
        /// </summary>
        public int IsBirthdayChoice { get; set; }
        /// <summary>
        /// 是否启用WebSocket
        /// </summary>
        public bool IsEnableWebSocket { get; set; }
        /// <summary>
        /// 是否必须登录后才可下单
        /// </summary>
        public bool IsMustLoginForOrder { get; set; }
        /// <summary>
        /// 处理充值提成情况，与手机端保持一致 例如：充值100送50->充值100赠送50： 扣次比充值提成：1:1 扣次比可充：1:1 扣次比余额
        /// </summary>
        public string RechangeDesc { get; set; }
        /// <summary>
        /// 价格树状态（0-手机端启用价格树 其他数值和非0的所有值-手机端不启用价格树）
        /// </summary>
        public int SpecPriceCount { get; set; }
        /// <summary>
        ///  设置手机端菜品类别的展示形式，1：下拉菜单的形式，0：树的形式
        /// </summary>
        public string DishCategoryLayout { get; set; }
        /// <summary>
        /// 手机端菜品界面类别和菜品展示顺序：0：先菜品再类别 1：先类别再菜品
        /// </summary>
        public string DishLayout { get; set; }
        /// <summary>
        /// 手机端首页的头部图片（0-使用系统自带的图片 其他数值和非0的所有值-使用开发配置的图片）
        /// </summary>
        public string DianCanTopImg { get; set; }
        /// <summary>
        /// 手机端界面上logo图片（0-使用系统自带的图片 其他数值和非0的所有值-使用开发配置的图片）
        /// </summary>
        public string DianCanLogo { get; set; }
        /// <summary>
        /// 启用微商城中的新小店功能（false关闭  非false开启）
        /// </summary>
        public bool IntDucIsOpen { get; set; }
        /// <summary>
        /// 这是饭盒搭配（false不启动 非false启动）
        /// </summary>
        public bool CbxMealboxSuit { get; set; }
        /// <summary>
        /// 启用微商城中的会员升级功能（false关闭  非false开启）
        /// </summary>
        public bool EnableMPlus { get; set; }
        /// <summary>
        /// 微信端的充值支付界面是否使用该支付品牌  1：使用 其他数值和0-充值界面不使用该支付
        /// </summary>
        public string DianCanChongZhiEvmetorPayType { get; set; }
        /// <summary>
        /// 微信端充值功能的开关 1：打开 其他数值和0-充值界面关闭
        /// </summary>
        public string DianCanCanChongZhi { get; set; }
        /// <summary>
        /// 启用微信端充值支付微信支付（false不启用 非false启动）
        /// </summary>
        public bool EvmetorPayWxIsOpen { get; set; }
        /// <summary>
        /// 启用微信点餐中的推荐菜功能（false关闭  非false开启）
        /// </summary>
        public bool DianCanIsRecOrder { get; set; }
        /// <summary>
        /// 微信点餐界面是否显示金额（false关闭  非false开启）
        /// </summary>
        public bool showMPrie { get; set; }
        /// <summary>
        /// 备注下拉列表选项 （所有选项用半角逗号分隔）
        /// </summary>
        public string DianCanRemarkOptions { get; set; }
        /// <summary>
        /// 启用微信点餐中的在右下角是否显示去结账按钮（false关闭  非false开启）
        /// </summary>
        public bool ShowGotoCheckOutBtn { get; set; }
        /// <summary>
        /// 启用微信点餐中做法里的公共做法（false关闭  非false开启 现在没怎么用）
        /// </summary>
        public bool IsShowPublicBehavior { get; set; }
        /// <summary>
        /// 是否允许手机用户输入卡号
        /// </summary>
        public bool IsAllowInputMemberCard { get; set; }
        /// <summary>
        /// 0、扫码开桌 1、机台扫卡识身份，手机端输入密码开桌
        /// </summary>
        public int[] ICKey { get; set; }
        /// <summary>
        /// 0、服务器模式，这里获取会员卡信息
        /// 1、刷卡模式，这里获取不到会员卡信息
        /// </summary>
        public string CardMode { get; set; }
        /// <summary>
        /// 打折时，单据备注必填
        /// </summary>
        public bool MustDiscountReason { get; set; }
        /// <summary>
        /// 免单时，单据备注必填
        /// </summary>
        public bool MustMianDanReason { get; set; }
        /// <summary>
        /// 赠菜时，单据备注必填
        /// </summary>
        public bool MustPresentDishReason { get; set; }
        /// <summary>
        /// 退菜时，单据备注必填
        /// </summary>
        public bool MustReturnDishReason { get; set; }
        /// <summary>
        /// 方案打折菜肴
        /// </summary>
        public List<PlanDiscountModel> PlanDiscountList { get; set; }
        /// <summary>
        /// 移动端选择支付方式时需要显示的支付方式
        /// </summary>
        public List<MobilePayModel> PayModelList { get; set; }
        /// <summary>
        /// 优惠券列表
        /// </summary>
        public List<VoucherInfo> VoucherList { get; set; }
    }
}
