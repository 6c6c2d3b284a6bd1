namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket counterpart of IDisCountsService without GetPlanDiscountList. Keep the shared
    /// signatures identical to the business side.
    /// </summary>
    public interface IDisCounts : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 取消整单折扣
        /// </summary>
        /// <param name="uuid">会话ID</param>
        /// <param name="int_discount">整单折扣</param>
        /// <param name="as_reason">折扣理由</param>
        /// <param name="operId">操作员编码</param>
        /// <returns></returns>
        APIResult Whole(string uuid, string billno, string tableno, decimal int_discount, string as_reason, string operId, string memberno);

        /// <summary>
        /// Same parameters as IDisCountsService.Project; projectno picks the item whose discount is
        /// handled.
        /// </summary>
        APIResult Project(string uuid, string billno, string tableno, string projectno, string as_reason, string operId, string memberno);

        /// <summary>
        /// 检查折扣权限
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="num_discount"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CheckLimit(string uuid, decimal num_discount, string operId);

        /// <summary>
        /// 检查抵用券信息
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="costAmount"></param>
        /// <param name="ticketNo"></param>
        /// <returns></returns>
        APIResult CheckVoucher(string uuid, decimal costAmount, string ticketNo);

        /// <summary>
        /// 清除折扣金额
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ClearDisCounts(string uuid, string tableno, string kind, string operId);
    }
}
