/*
 * Holds the program's shared, process-wide state as static members of one class: fixed
 * code-to-label lookup tables, configuration dictionaries, the current session's identity strings
 * and a set of permission flags. Each Get...Table method builds a new List of ShortCutKey
 * name/value pairs on every call, so a caller may sort, filter or edit its copy without affecting
 * later callers. The configuration dictionaries start empty and are swapped wholesale for sections
 * of WelviVikUser.config when InitConfig.Init runs, so anything that indexes them earlier finds no
 * keys. The session strings and flags are public, non-readonly statics that any code can read or
 * overwrite.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroZo.Global
{
    /// <summary>
    /// Every member is static, so each value exists once per process and an instance of this class
    /// carries no data of its own.
    /// </summary>
    public class GlobalResource
    {

        /// <summary>
        /// Name/value row used as the item type of every lookup table below, not only of the
        /// shortcut-key table; Name carries the human-readable label and Val the code.
        /// </summary>
        public class ShortCutKey
        {
            private string _Name;

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            private string _Val;

            public string Val
            {
                get { return _Val; }
                set { _Val = value; }
            }

            /// <summary>
            /// None of the table builders in this class sets type, fIsDefault or modey; each entry
            /// they create fills only Name and Val, so these three stay null unless other code
            /// assigns them.
            /// </summary>
            public string type { get; set; }
            /// <summary>
            /// 1 存储（销售，储值，次卡不做为是否默认值）
            /// 0或者null 不，fIsDefault默认值
            /// </summary>
            public string fIsDefault { get; set; }
            /// <summary>
            /// goodsTypeTable==>fType===》0 转赠商品 1售卖商品
            /// </summary>
            public string modey { get; set; }
        }

        /// <summary>
        /// Two entries, codes "0" and "1", with no empty-Val "all" row, so a control bound to this
        /// list always yields one of the two codes.
        /// </summary>
        public static List<ShortCutKey> GetcGoodsTypeTable()
        {
            List<ShortCutKey> goodsTypeTable = new List<ShortCutKey>();

            goodsTypeTable.Add(new ShortCutKey() { Val = "0", Name = "淘汰" });
            goodsTypeTable.Add(new ShortCutKey() { Val = "1", Name = "正常" });
            return goodsTypeTable;
        }

        /// <summary>
        /// Nineteen entries in which Name and Val are the same text: F1 to F12, the letters B to E,
        /// then Delete, Enter and Escape. Each value is also the name of a
        /// System.Windows.Forms.Keys member, so it can be turned into a Keys value with Enum.Parse.
        /// The letter A and the other letters are not offered.
        /// </summary>
        public static List<ShortCutKey> GetShortCutKeyTable()
        {
            List<ShortCutKey> shortCutKeyTable = new List<ShortCutKey>();

            shortCutKeyTable.Add(new ShortCutKey() { Name = "F1", Val = "F1" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F2", Val = "F2" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F3", Val = "F3" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F4", Val = "F4" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F5", Val = "F5" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F6", Val = "F6" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F7", Val = "F7" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F8", Val = "F8" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F9", Val = "F9" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F10", Val = "F10" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F11", Val = "F11" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "F12", Val = "F12" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "B", Val = "B" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "C", Val = "C" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "D", Val = "D" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "E", Val = "E" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "Delete", Val = "Delete" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "Enter", Val = "Enter" });
            shortCutKeyTable.Add(new ShortCutKey() { Name = "Escape", Val = "Escape" });

            return shortCutKeyTable;
        }

        /// <summary>
        /// The first row pairs an empty Val with 全部 ("all"), followed by codes 0 and 1. Several
        /// tables below open with the same empty-Val row, while GetMultipleCardTable uses "0" for
        /// it instead.
        /// </summary>
        public static List<ShortCutKey> GetAccesscommodityTable()
        {
            List<ShortCutKey> accesscommodityTable = new List<ShortCutKey>();

            accesscommodityTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            accesscommodityTable.Add(new ShortCutKey() { Val = "0", Name = "取货" });
            accesscommodityTable.Add(new ShortCutKey() { Val = "1", Name = "寄存" });

            return accesscommodityTable;
        }

        /// <summary>
        /// Here the "all" row uses Val "0" rather than an empty string, and the codes jump from 4
        /// to 6, so code 5 has no label and a search by Val for "5" finds no entry.
        /// </summary>
        public static List<ShortCutKey> GetMultipleCardTable()
        {
            List<ShortCutKey> multipleCardTable = new List<ShortCutKey>();

            multipleCardTable.Add(new ShortCutKey() { Val = "0", Name = "全部" });
            multipleCardTable.Add(new ShortCutKey() { Val = "1", Name = "通用" });
            multipleCardTable.Add(new ShortCutKey() { Val = "2", Name = "商品" });
            multipleCardTable.Add(new ShortCutKey() { Val = "3", Name = "品类" });
            multipleCardTable.Add(new ShortCutKey() { Val = "4", Name = "品牌" });
            multipleCardTable.Add(new ShortCutKey() { Val = "6", Name = "券" });

            return multipleCardTable;
        }

        /// <summary>
        /// Three plan codes, 1 to 3, with no "all" row, so one of the three is always chosen.
        /// </summary>
        public static List<ShortCutKey> GetYingXiaoPlanTable()
        {
            List<ShortCutKey> yingXiaoPlanTable = new List<ShortCutKey>();

            yingXiaoPlanTable.Add(new ShortCutKey() { Val = "1", Name = "注册营销" });
            yingXiaoPlanTable.Add(new ShortCutKey() { Val = "2", Name = "充值奖励营销" });
            yingXiaoPlanTable.Add(new ShortCutKey() { Val = "3", Name = "单笔消费营销" });

            return yingXiaoPlanTable;
        }

        /// <summary>
        /// In this table 0 is 正常 (normal) and 1 is 撤销 (revoked); GetTradeStateTable maps the same
        /// codes the other way round, so use the table that matches the field being shown or
        /// filtered.
        /// </summary>
        public static List<ShortCutKey> GetStateTable()
        {
            List<ShortCutKey> stateTable = new List<ShortCutKey>();

            stateTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            stateTable.Add(new ShortCutKey() { Val = "0", Name = "正常" });
            stateTable.Add(new ShortCutKey() { Val = "1", Name = "撤销" });

            return stateTable;
        }

        /// <summary>
        /// Reverse of GetStateTable: 0 is 撤销 and 1 is 正常. Example: a record whose state is "1"
        /// shows as 撤销 through GetStateTable but as 正常 through this table.
        /// </summary>
        public static List<ShortCutKey> GetTradeStateTable()
        {
            List<ShortCutKey> tradeStateTable = new List<ShortCutKey>();

            tradeStateTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            tradeStateTable.Add(new ShortCutKey() { Val = "0", Name = "撤销" });
            tradeStateTable.Add(new ShortCutKey() { Val = "1", Name = "正常" });

            return tradeStateTable;
        }

        /// <summary>
        /// After the empty "all" row only codes 1 and 2 exist.
        /// </summary>
        public static List<ShortCutKey> GetPakageTypeTable()
        {
            List<ShortCutKey> pakageTypeTable = new List<ShortCutKey>();

            pakageTypeTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            pakageTypeTable.Add(new ShortCutKey() { Val = "1", Name = "特权" });
            pakageTypeTable.Add(new ShortCutKey() { Val = "2", Name = "业务" });

            return pakageTypeTable;
        }

        /// <summary>
        /// Codes 1, 2 and 4; there is no code 3, so a value of "3" matches no row.
        /// </summary>
        public static List<ShortCutKey> GetQuanTypeTable()
        {
            List<ShortCutKey> quanTypeTable = new List<ShortCutKey>();

            quanTypeTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            quanTypeTable.Add(new ShortCutKey() { Val = "1", Name = "折扣券" });
            quanTypeTable.Add(new ShortCutKey() { Val = "2", Name = "现金券" });
            quanTypeTable.Add(new ShortCutKey() { Val = "4", Name = "项目券" });

            return quanTypeTable;
        }

        /// <summary>
        /// Unlike the numeric tables, these Vals are English words. Ordinary string equality is
        /// case-sensitive, so "delivered" would not match the "Delivered" row.
        /// </summary>
        public static List<ShortCutKey> GetOrderStateTable()
        {
            List<ShortCutKey> orderStateTable = new List<ShortCutKey>();

            orderStateTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            orderStateTable.Add(new ShortCutKey() { Val = "Delivered", Name = "卖家已发货" });
            orderStateTable.Add(new ShortCutKey() { Val = "Completed", Name = "交易完成" });
            orderStateTable.Add(new ShortCutKey() { Val = "Returned", Name = "交易退货完成" });

            return orderStateTable;
        }

        /// <summary>
        /// Codes 1 and 3 only; code 2 has no row.
        /// </summary>
        public static List<ShortCutKey> GetSourceTable()
        {
            List<ShortCutKey> sourceTable = new List<ShortCutKey>();

            sourceTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            sourceTable.Add(new ShortCutKey() { Val = "1", Name = "会员商城" });
            sourceTable.Add(new ShortCutKey() { Val = "3", Name = "实体门店端" });

            return sourceTable;
        }

        /// <summary>
        /// Codes 1 to 5 are contiguous after the empty "all" row.
        /// </summary>
        public static List<ShortCutKey> GettbordertypeTable()
        {
            List<ShortCutKey> tbordertypeTable = new List<ShortCutKey>();

            tbordertypeTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            tbordertypeTable.Add(new ShortCutKey() { Val = "1", Name = "充值" });
            tbordertypeTable.Add(new ShortCutKey() { Val = "2", Name = "套餐" });
            tbordertypeTable.Add(new ShortCutKey() { Val = "3", Name = "劵" });
            tbordertypeTable.Add(new ShortCutKey() { Val = "4", Name = "商品" });
            tbordertypeTable.Add(new ShortCutKey() { Val = "5", Name = "项目" });

            return tbordertypeTable;
        }

        /// <summary>
        /// Code "0" is added last, so list order is not Val order and a bound control shows it
        /// after codes 1 and 2. It is a real option here and distinct from the empty-Val "all" row.
        /// </summary>
        public static List<ShortCutKey> GetPeisongTable()
        {
            List<ShortCutKey> peisongTable = new List<ShortCutKey>();

            peisongTable.Add(new ShortCutKey() { Val = "", Name = "全部" });
            peisongTable.Add(new ShortCutKey() { Val = "1", Name = "快递运输" });
            peisongTable.Add(new ShortCutKey() { Val = "2", Name = "门店自提" });
            peisongTable.Add(new ShortCutKey() { Val = "0", Name = "虚拟发货" });

            return peisongTable;
        }

		/// <summary>
		/// The first row is a 请选择 ("please choose") placeholder with an empty Val. The codes then
		/// run 1 to 10, 12, 16 and 17, so 11 and 13 to 15 have no label.
		/// </summary>
		public static List<ShortCutKey> GetPayTypeTableKZ()
		{
            List<ShortCutKey> PayType = new List<ShortCutKey>();

            PayType.Add(new ShortCutKey() { Val = "", Name = "请选择" });
            PayType.Add(new ShortCutKey() { Val = "1", Name = "账户余额" });
            PayType.Add(new ShortCutKey() { Val = "2", Name = "业务套餐支付" });
            PayType.Add(new ShortCutKey() { Val = "3", Name = "积分支付" });
            PayType.Add(new ShortCutKey() { Val = "4", Name = "现金支付" });
            PayType.Add(new ShortCutKey() { Val = "5", Name = "代金券" });
            PayType.Add(new ShortCutKey() { Val = "6", Name = "POS付款" });
            PayType.Add(new ShortCutKey() { Val = "7", Name = "折扣券" });
            PayType.Add(new ShortCutKey() { Val = "8", Name = "微信支付" });
            PayType.Add(new ShortCutKey() { Val = "9", Name = "支付宝支付" });
            PayType.Add(new ShortCutKey() { Val = "10", Name = "银行卡支付" });
            PayType.Add(new ShortCutKey() { Val = "12", Name = "套餐券支付" });
            PayType.Add(new ShortCutKey() { Val = "16", Name = "美团支付" });
            PayType.Add(new ShortCutKey() { Val = "17", Name = "商城支付" });

            return PayType;
		}

        /// <summary>
        /// 修改文件后缓存用户配置信息
        /// </summary>
        public static Dictionary<string, string> NewUserConfig = new Dictionary<string, string>();

        /// <summary>
        /// This and the dictionaries below start as empty instances, and InitConfig.Init replaces
        /// each one with a new dictionary rather than filling it. Indexing a missing key throws
        /// KeyNotFoundException, so reads that happen before Init fail. NewUserConfig above is not
        /// one of the dictionaries Init replaces.
        /// </summary>
        public static Dictionary<string, string> AlipayConfig = new Dictionary<string, string>();

        /// <summary>
        /// 用户配置信息
        /// </summary>
        public static Dictionary<string, string> UserConfig = new Dictionary<string, string>();

        /// <summary>
        /// Loaded from the "BaseConfig" section; it is a different dictionary from BaseConfigure
        /// below, which comes from its own section.
        /// </summary>
        public static Dictionary<string, string> BaseConfig = new Dictionary<string, string>();

        /// <summary>
        /// Loaded from the "Shortcut" section of WelviVikUser.config.
        /// </summary>
        public static Dictionary<string, string> ShortcutConfig = new Dictionary<string, string>();

        /// <summary>
        /// Loaded from the "CardReader" section of WelviVikUser.config.
        /// </summary>
        public static Dictionary<string, string> CardReaderConfig = new Dictionary<string, string>();

        /// <summary>
        /// Loaded from the "BaseConfigure" section; keys placed in BaseConfig are not visible here,
        /// and the reverse also holds.
        /// </summary>
        public static Dictionary<string, string> BaseConfigure = new Dictionary<string, string>();

        /// <summary>
        /// Loaded from the "BaseApiModulesUrl" section of WelviVikUser.config.
        /// </summary>
        public static Dictionary<string, string> BaseApiModulesUrl = new Dictionary<string, string>();

        /// <summary>
        /// The session strings that follow all start as string.Empty and keep that value until
        /// other code assigns them. WeChatMarketInfo copies PayKey at construction, so assign
        /// PayKey before creating one of those objects.
        /// </summary>
        public static Dictionary<string, string> ReceiveTypes = new Dictionary<string, string>();

        /// <summary>
        /// 提货码
        /// </summary>
        public static string extractingCode = string.Empty;

        /// <summary>
        /// POS机类型
        /// </summary>
        public static string posType = string.Empty;

        /// <summary>
        /// 请求支付ID
        /// </summary>
        public static string PayKey = string.Empty;

        /// <summary>
        /// 当前登录ID
        /// </summary>
        public static string OperId = string.Empty;

        /// <summary>
        /// fEvmetorShopCode
        /// </summary>
        public static string fEvmetorShopCode = string.Empty;

        /// <summary>
        /// 当前登录门店ID
        /// </summary>
        public static string ShopId = string.Empty;

        /// <summary>
        /// 当前终端ID
        /// </summary>
        public static string TerminalNo = string.Empty;

        /// <summary>
        /// 当前登录人
        /// </summary>
        public static string OperName = string.Empty;

        /// <summary>
        /// 当前门店名字
        /// </summary>
        public static string ShopName = string.Empty;

        /// <summary>
        /// 微信使用的Key
        /// </summary>
        public static string WechartKey = string.Empty;

        /// <summary>
        /// 升级版本code
        /// </summary>
        public static string posVersion = string.Empty;

        #region 权限控制

        /// <summary>
        /// 升级版本提示  false 不提示
        /// </summary>
        public static string code = "0";
        /// <summary>
        /// 新增会员-security.GetModuleByMachineAndPage(W_AddMember_789456123)
        /// </summary>
        public static string AddMember = "true";
        /// <summary>
        /// 二维码-security.GetModuleByMachineAndPage(W_GetQrCode_789456123)
        /// </summary>
        public static string getQrCode = "true";
        /// <summary>
        /// 电商订单-security.GetModuleByMachineAndPage(W_GetShopOrderSelf_789456123)
        /// </summary>
        public static string getShopOrderSelf = "true";
        /// <summary>
        /// 储值营销-security.GetModuleByMachineAndPage(W_MemberBusiness_789456123)
        /// </summary>
        public static string memberBusiness = "true";
        /// <summary>
        /// 套餐营销查询-security.GetModuleByMachineAndPage(W_PackageQuery_789456123)
        /// </summary>
        public static string packageQuery = "true";
        /// <summary>
        /// 套餐退卡-security.GetModuleByMachineAndPage(W_PackageReturn_789456123)
        /// </summary>
        public static string packageReturn = "true";
        /// <summary>
        /// 套餐销售-security.GetModuleByMachineAndPage(W_PackageSales_789456123)
        /// </summary>
        public static string packageSales = "true";
        /// <summary>
        /// 项目营销结算-security.GetModuleByMachineAndPage(W_ProjectClear_789456123)
        /// </summary>
        public static string projectClear = "true";
        /// <summary>
        /// 项目结算退单-security.GetModuleByMachineAndPage(W_MProjectClearReturn_789456123)
        /// </summary>
        public static string projectClearReturn = "true";
        /// <summary>
        /// 余额查询-security.GetModuleByMachineAndPage(W_QueryCardStore_789456123)
        /// </summary>
        public static string queryCardStore = "true";
        /// <summary>
        /// 商品销售查询-security.GetModuleByMachineAndPage(W_QueryGoodsSales_789456123)
        /// </summary>
        public static string queryGoodsSales = "true";
        /// <summary>
        /// 订单查询-security.GetModuleByMachineAndPage(W_QueryKzSales_789456123)
        /// </summary>
        public static string queryKzSales = "true";
        /// <summary>
        /// 快捷收款
        /// </summary>
        public static string quickClear = "true";

        /// <summary>
        /// 充值-security.GetModuleByMachineAndPage(W_RechargeMoney_789456123)
        /// </summary>
        public static string rechargeMoney = "true";
        /// <summary>
        /// 充值退单-security.GetModuleByMachineAndPage(W_RechargeReturn_789456123)
        /// </summary>
        public static string rechargeReturn = "true";
        /// <summary>
        ///  商品储值操作-security.GetModuleByMachineAndPage(W_GoodsStorage_789456123)
        /// </summary>
        public static string goodsStorage = "true";
        /// <summary>
        ///  商品取货操作-security.GetModuleByMachineAndPage(W_GoodsPickUp_789456123)
        /// </summary>
        public static string goodsPickUp = "true";
        /// <summary>
        ///  储值或取货查询-security.GetModuleByMachineAndPage(W_GoodsStorageOrPickUpQuery_789456123)
        /// </summary>
        public static string goodsStorageOrPickUpQuery = "true";
        /// <summary>
        ///  门店现金核对-security.GetModuleByMachineAndPage(W_ShopCashCheck_789456123)
        /// </summary>
        public static string shopCashCheck = "true";

        /// <summary>
        /// A second block of flags. Like the flags above, they are strings that default to "true",
        /// not bool values. Several differ from earlier fields only in letter case (RechargeMoney
        /// and rechargeMoney, MemberBusiness and memberBusiness, ShopCashCheck and shopCashCheck).
        /// C# treats these as separate fields, so setting one leaves its look-alike at its own
        /// value.
        /// </summary>
        public static string RechargeMoney= "true";
        public static string SaleGiftCard= "true";
        public static string MemberBusiness= "true";
        public static string BalanceSettlement= "true";
        public static string ItemAccount= "true";
        public static string ItemRecharge= "true";
        public static string ShopCashCheck= "true";
        public static string SalesCashCheck= "true";
        public static string sellMultipleCardCheck= "true";
        public static string storageCheck= "true";
        public static string pickUpCheck= "true";
        public static string WDCardBack= "true";
        public static string RechargeBack= "true";


        /// <summary>
        /// 验券token
        /// </summary>
        public static string YingXiaoMa = "true";
        #endregion
    }
}
