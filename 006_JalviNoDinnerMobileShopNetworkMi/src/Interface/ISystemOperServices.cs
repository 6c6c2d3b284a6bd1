using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// 系统操作服务
    /// </summary>
    public interface ISystemOperServices : IBaseBusiness
    {
        /// <summary>
        /// 注册
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult Regist<T>(T param) where T : Request<DefaultRequest>;
        /// <summary>
        /// 登录
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult Login<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 进入到菜谱页面，先检查是否已下载了菜品
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult CheckDownloadList<T>(T param) where T : Request<DefaultRequest>;
    }
}
