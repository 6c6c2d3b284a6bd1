namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side contract for orders from another ordering channel, mirrored by the socket
    /// interface IWct3Order. ConfirmOrderWct3, CancelOrder and GetOrderDish also take tableNo, and
    /// ConfirmOrderWct3 takes empNo.
    /// </summary>
    public interface IWct3OrderService : IBaseBusiness
    {
        /// <summary>
        /// 其他点单数据-待确认
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetToBeConfirmedOrder(string uuid);

        /// <summary>
        /// 等待异常
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetExceptionOrder(string uuid);

        /// <summary>
        /// 确认订单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ConfirmOrderWct3(string uuid, string orderNo, string operId,string tableNo, string empNo);

        /// <summary>
        /// 取消点菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CancelOrder(string uuid, string orderNo, string operId, string tableNo);

        /// <summary>
        /// 移除异常
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult RemoveExceptionOrder(string uuid, string orderNo, string operId);

        /// <summary>
        /// 发起结账
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult InitiateCheckOut(string uuid, string orderNo, string operId);

        /// <summary>
        /// 发起退菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult InitiateReturn(string uuid, string orderNo, string operId);

        /// <summary>
        /// 获取菜单数据
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult GetOrderDish(string uuid, string orderNo, string operId, string tableNo);
    }
}
