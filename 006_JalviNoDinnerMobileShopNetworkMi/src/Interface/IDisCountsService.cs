using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side discount contract; the socket contract IDisCounts mirrors every member here
    /// except GetPlanDiscountList, so signature changes to Whole, Project, CheckLimit, CheckVoucher
    /// or ClearDisCounts must be repeated there. Whole takes the discount as a decimal although its
    /// parameter name starts with int_.
    /// </summary>
    public interface IDisCountsService : IBaseBusiness
    {
        /// <summary>
        /// 获取折扣方案列表
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetPlanDiscountList(string uuid);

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
        /// 取消项目折扣
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="projectno"></param>
        /// <param name="as_reason"></param>
        /// <param name="operId"></param>
        /// <param name="memberno"></param>
        /// <returns></returns>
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
