using System;
using System.Linq;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using SqlServerDialect;
using Xunit;

namespace Till.Tests.P008
{
    /// <summary>The client context and the container are process-wide: the part's tests run one at a time.</summary>
    [CollectionDefinition("P008", DisableParallelization = true)]
    public class P008Collection { }

    /// <summary>
    /// Plays the socket middleware: remote calls through the container against the stand-in store
    /// database (connection string from P008_STOREDB, else the one .ci/setup.d/mariadb.sh makes).
    /// </summary>
    internal static class Store
    {
        internal static readonly string ConnectionString = Environment.GetEnvironmentVariable("P008_STOREDB")
            ?? "Data Source=127.0.0.1;Initial Catalog=storedb;User ID=wct;Password=wct";

        /// <summary>The WeChat API stand-in, on a free port of 127.0.0.1, knowing the store's app.</summary>
        internal static readonly WeChatApi.WeChatApiServer WeChat = StartWeChat();

        private static WeChatApi.WeChatApiServer StartWeChat()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new WeChatApi.WeChatApiServer(port);
            server.Apps["wxapp1"] = "secret1";
            server.Start();
            return server;
        }

        internal static ClientContext NewContext() => new ClientContext
        {
            ConnectionString = ConnectionString, ProviderName = "SqlServerDialect", ProviderFactory = SqlServerDialectFactory.Instance,
            InitialCatalog = "storedb", ShopId = "S001", RealBranchNo = "0101", HelperMode = "", ProductCode = "", FracnchNo = "", FracnchEx = "",
            WxApiBase = WeChat.BaseAddress, WxPayBase = WeChat.BaseAddress, WxMchId = "1900000001",
        };

        internal static object Call(string iface, string method, params object[] args)
        {
            if (!(ClientContext.Current?.ProviderFactory is SqlServerDialectFactory))
                ClientContext.Current = NewContext();
            var pars = args.Select(a => a == null ? JValue.CreateNull() : JToken.FromObject(a)).ToArray();
            return ClientServiceContainer.Instance.GetServiceResult("JalviNo.Dinner.SocketMiddleware.Interface." + iface, method, pars);
        }

        /// <summary>A remote call whose method returns an APIResult.</summary>
        internal static APIResult Api(string iface, string method, params object[] args)
        {
            var result = Call(iface, method, args);
            Assert.True(result is APIResult, method + ": " + result);
            return (APIResult)result;
        }

        internal static T Data<T>(this APIResult result) => JToken.FromObject(result.Data).ToObject<T>();

        /// <summary>Runs SQL with parameters on the stand-in database (data made for a test).</summary>
        internal static object Sql(string sql, params (string, object)[] pars)
        {
            var b = new MySqlConnectionStringBuilder();
            var given = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = ConnectionString };
            b.Server = (string)given["Data Source"]; b.Database = (string)given["Initial Catalog"];
            b.UserID = (string)given["User ID"]; b.Password = (string)given["Password"];
            using (var conn = new MySqlConnection(b.ConnectionString))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                foreach (var (name, value) in pars) cmd.Parameters.AddWithValue(name, value);
                return cmd.ExecuteScalar();
            }
        }

        private static int counter;

        /// <summary>A number no earlier run used, for phones, flow numbers and the like.</summary>
        internal static string Unique(string prefix) => prefix + (DateTime.Now.Ticks / 10000 % 100000000).ToString("D8") + (++counter % 10);
    }
}
