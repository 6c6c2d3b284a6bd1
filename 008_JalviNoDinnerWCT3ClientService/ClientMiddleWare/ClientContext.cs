/*
 * Holds per-process client settings and builds them from the host's configuration file. Current is
 * created by FromConfig on first read and cached in a static. The provider factory is resolved
 * from ProviderName on first use. GetBoothId reads a per-call value from the remoting call
 * context, not from the shared instance.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    /// <summary>
    /// 客户端上下文：门店、产品标志与数据库连接，读自宿主程序的配置文件
    /// (connectionStrings 的 "WCT3" 项及其 providerName，appSettings 的同名键；产品标志默认关闭；
    /// 微信接口地址 WxApiBase / WxPayBase 与商户号 WxMchId)
    /// </summary>
    public class ClientContext
    {
        private static ClientContext current;

        /// <summary>当前上下文；未设置时从配置文件读出</summary>
        public static ClientContext Current
        {
            // Assigning null makes the next read rebuild from configuration; assigning a built
            // context replaces it for every caller.
            get { return current ?? (current = FromConfig()); }
            set { current = value; }
        }

        public string ConnectionString { get; set; }
        /// <summary>数据库提供程序的固定名称（DbProviderFactories）</summary>
        public string ProviderName { get; set; }

        private DbProviderFactory providerFactory;

        /// <summary>服务打开连接所用的提供程序：未设置时为 ProviderName 所注册的提供程序</summary>
        public DbProviderFactory ProviderFactory
        {
            // The factory is resolved once and cached, so changing ProviderName later has no
            // effect unless this is set to null. DbProviderFactories throws when the name is not
            // registered.
            get { return providerFactory ?? (providerFactory = DbProviderFactories.GetFactory(ProviderName)); }
            set { providerFactory = value; }
        }
        public string InitialCatalog { get; set; }
        public string ShopId { get; set; }
        public string RealBranchNo { get; set; }
        public string HelperMode { get; set; }
        public string ProductCode { get; set; }
        public string FracnchNo { get; set; }
        public string FracnchEx { get; set; }
        public bool Isplazav5 { get; set; }
        public bool Iscyms3 { get; set; }
        public bool Isissrestv8 { get; set; }
        public bool IsFracnchisees { get; set; }
        /// <summary>微信公众号接口地址</summary>
        public string WxApiBase { get; set; }
        /// <summary>微信支付接口地址</summary>
        public string WxPayBase { get; set; }
        /// <summary>微信支付商户号</summary>
        public string WxMchId { get; set; }

        /// <summary>
        /// 当前调用的档口号：线上调用末尾的系统参数 [evmetor_sno] 存入调用上下文的值
        /// </summary>
        public static string GetBoothId()
        {
            // A missing entry, or one that is not a string, gives an empty string.
            return CallContext.GetData("evmetor_sno") as string ?? "";
        }

        /// <summary>从宿主程序的配置文件读出上下文</summary>
        public static ClientContext FromConfig()
        {
            var cs = ConfigurationManager.ConnectionStrings["WCT3"];
            var app = ConfigurationManager.AppSettings;
            var context = new ClientContext
            {
                ConnectionString = cs?.ConnectionString ?? "",
                ProviderName = string.IsNullOrEmpty(cs?.ProviderName) ? "System.Data.SqlClient" : cs.ProviderName,
                ShopId = app["ShopId"] ?? "",
                RealBranchNo = app["RealBranchNo"] ?? "",
                HelperMode = app["HelperMode"] ?? "",
                ProductCode = app["ProductCode"] ?? "",
                FracnchNo = app["FracnchNo"] ?? "",
                FracnchEx = app["FracnchEx"] ?? "",
                Isplazav5 = app["Isplazav5"] == "1",
                Iscyms3 = app["Iscyms3"] == "1",
                Isissrestv8 = app["Isissrestv8"] == "1",
                IsFracnchisees = app["IsFracnchisees"] == "1",
                WxApiBase = app["WxApiBase"] ?? "https://api.weixin.qq.com",
                WxPayBase = app["WxPayBase"] ?? "https://api.mch.weixin.qq.com",
                WxMchId = app["WxMchId"] ?? "",
            };
            var builder = new DbConnectionStringBuilder { ConnectionString = context.ConnectionString };
            object catalog;
            // Initial Catalog is preferred over Database, and keys match regardless of case. For
            // Server=x;Database=Shop the catalog is Shop. With neither key, InitialCatalog stays
            // null.
            if (builder.TryGetValue("Initial Catalog", out catalog) || builder.TryGetValue("Database", out catalog))
                context.InitialCatalog = Convert.ToString(catalog);
            return context;
        }
    }
}
