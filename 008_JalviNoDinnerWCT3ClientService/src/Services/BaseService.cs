/*
 * Base class for client services. Its constructor copies the shop id, real branch number and
 * catalog name from ClientContext.Current. Its Conn property hands out one database connection per
 * call context, created on first read from the context's provider factory and connection string.
 * Derived services run their database commands through Conn and log through ClientLogger, which
 * takes a logger named after the concrete derived type.
 */
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using System;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// 客户端服务的基类
    /// </summary>
    public class BaseService
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        public System.Data.Common.DbConnection Conn
        {
            get
            {

                #region 线程连接池
                // Looks for a connection cached under the key SXConn in the call context. Later
                // reads of Conn within the same call context get back the stored object, so
                // derived services share it instead of creating one per query.
                var conn = CallContext.GetData("SXConn");
                if (conn == null)
                {
                    // The connection is created and given its string here but not opened.
                    var sqlConnection = ClientContext.Current.ProviderFactory.CreateConnection();
                    sqlConnection.ConnectionString = ClientContext.Current.ConnectionString;
                    CallContext.SetData("SXConn", sqlConnection);
                    return sqlConnection;
                }
                else
                {
                    // If an object that is not a DbConnection was stored under that key, the as
                    // cast returns null.
                    var sqlConn = conn as System.Data.Common.DbConnection;
                    return sqlConn;
                }
                #endregion
            }
        }

        /// <summary>
        /// 连锁的编码
        /// </summary>
        /// <value>The shop identifier.</value>
        public String ShopId { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        /// <value>The branch no.</value>
        public string BranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置数据库的实例名
        /// </summary>
        /// <value>The name of the database.</value>
        public string InitialCatalog { get; set; }

        /// <summary>
        /// 服务的日志记录器
        /// </summary>
        public log4net.ILog ClientLogger => log4net.LogManager.GetLogger(GetType());
        /// <summary>
        /// 初始化对象
        /// </summary>
        public BaseService()
        {
            // These values are read once, at construction, so later changes to
            // ClientContext.Current do not show in these properties.
            ShopId = ClientContext.Current.ShopId;
            BranchNo = ClientContext.Current.RealBranchNo;
            InitialCatalog = ClientContext.Current.InitialCatalog;
        }
    }
}
