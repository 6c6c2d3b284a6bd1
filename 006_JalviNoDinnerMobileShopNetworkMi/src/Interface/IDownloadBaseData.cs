using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Master-data download contract. Every member has the same generic shape, so one request
    /// object can feed any of them.
    /// </summary>
    public interface IDownloadBaseData : IBaseBusiness
    {
        /// <summary>
        /// T must be Request&lt;DefaultRequest&gt; or a subtype, so callers may pass a derived
        /// request and the method still sees the DefaultRequest payload.
        /// </summary>
        APIResult GetTables<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 菜品档案
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetDishs<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 套菜档案
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetSuits<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 付款方式
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetPayConfig<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 茶位费
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetTeaFee<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 外卖结算时常用的外卖结算行为
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetPublicBehaviors<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        ///  员工档案
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetShiBie<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 获取台台类型
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetTableType<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// 获取物料系列
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult GetMaterialSeries<T>(T param) where T : Request<DefaultRequest>;

        /// <summary>
        /// Same constraint as the other download methods; the returned data shape is defined by the
        /// implementation.
        /// </summary>
        APIResult GetPaihaoTypes<T>(T param) where T : Request<DefaultRequest>;
        /// <summary>
        /// Same constraint as the other download methods.
        /// </summary>
        APIResult GetPermission<T>(T param) where T : Request<DefaultRequest>;
    }
}
