namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket counterpart of IDishWarnService. num_warn and num_warn_inform are ints on both sides.
    /// </summary>
    public interface ISocketDishWarn : JalviNo.SocketBase.ISocketServiceBase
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
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult AddWarn(string uuid, string dishNo, string dishSpec, string beginDate, string endDate,int num_warn, int num_warn_inform, string operId);

        /// <summary>
        /// 查询等待沽清预警
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult Query(string uuid);
    }
}
