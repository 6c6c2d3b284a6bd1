using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side sold-out warning contract, matched member for member by ISocketDishWarn. A
    /// dish is identified by dishNo together with dishSpec, so both are passed to Cancel and
    /// AddWarn. The dates travel as strings, so their format is set by the implementation.
    /// </summary>
    public interface IDishWarnService : IBaseBusiness
    {
        /// <summary>
        /// 取消沽清项目
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="dishNo"></param>
        /// <param name="dishSpec"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult Cancel(string uuid, string dishNo, string dishSpec, string operId);

        /// <summary>
        /// 添加沽清预警
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="dishNo"></param>
        /// <param name="dishSpec"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="num_warn"></param>
        /// <param name="num_warn_inform"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult AddWarn(string uuid, string dishNo, string dishSpec, string beginDate, string endDate, int num_warn, int num_warn_inform, string operId);

        /// <summary>
        /// 查询等待沽清的项目
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult Query(string uuid);
    }
}
