namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side takeout and self-pickup contract, mirrored member for member by the socket
    /// interface ITakeOut. Most actions identify an order by billno plus orderNo and record operId.
    /// </summary>
    public interface ITakeOutService : IBaseBusiness
    {
        /// <summary>
        /// 新增外卖订单
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult NewTakeOutOrder(string uuid);

        /// <summary>
        /// 确认外卖订单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CheckTakeOurOrder(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 取消外卖订单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CancelTakeOurOrder(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 获取配送中的订单数据
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetWaitSendOrderData(string uuid);

        /// <summary>
        /// 外卖配送
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult OutsideToSend(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 外卖未配送时取消
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult WaitSendCancelOrder(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 补打外卖小票
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult WaitSendPrint(string uuid, string billno, string orderNo, string operId);

        #region 自取单

        /// <summary>
        /// 获取提餐中坐单数据
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetTakeMealOrderData(string uuid);

        /// <summary>
        /// 自取下单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="takeFood"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult NewSelfPickMeal(string uuid, string billno, string orderNo, string takeFood, string operId);

        /// <summary>
        /// 无验证码提餐
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="takeFood"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult PickMealNoVerify(string uuid, string billno, string orderNo, string takeFood, string operId);

        #endregion

        #region 待退货单

        /// <summary>
        /// 获取配送中的待退货订单数据
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetWaitReturnOrderData(string uuid);

        /// <summary>
        /// 同意退
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult WaitReturnAgreeOperation(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 拒绝退货
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult WaitReturnRejectOperation(string uuid, string billno, string orderNo, string operId);

        /// <summary>
        /// 取消配送单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="states">状态10，60，70</param>
        /// <returns></returns>
        APIResult GetOtherOrderData(string uuid, string states);

        /// <summary>
        /// 自取单取消
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="orderNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ZqCancelOrder(string uuid, string billno, string orderNo, string operId);

        #endregion
    }
}
