namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket-side configuration contract covering login, registration and data download.
    /// </summary>
    public interface IConfig : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 获取App配置
        /// </summary>
        /// <returns></returns>
        APIResult GetAppEposConfig();

        /// <summary>
        /// 检查下载菜单要下载的项
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult CheckDownloadList(string uuid, string clientCacheVersion);

        /// <summary>
        /// dataType selects which master data set is returned; the accepted values are set by the
        /// implementation.
        /// </summary>
        APIResult DownloadData(string uuid, string dataType);

        /// <summary>
        /// Credentials are passed as plain strings alongside the session uuid.
        /// </summary>
        APIResult Login(string uuid, string id, string pwd);

        /// <summary>
        /// 使用1024码进行注册
        /// </summary>
        /// <param name="uuid">会话ID</param>
        /// <param name="name">操作员名称</param>
        /// <returns></returns>
        APIResult Regist(string uuid, string name);
    }
}
