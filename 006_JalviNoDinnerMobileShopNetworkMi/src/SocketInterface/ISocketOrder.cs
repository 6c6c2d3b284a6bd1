using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket order contract. Ordering and payment calls take request models that bundle what
    /// IOrderServices passes as separate parameters.
    /// </summary>
    public interface ISocketOrder : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 缓存支付订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        APIResult CachePayOrder(Model.PayInfo request);

        /// <summary>
        /// 订单确认
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult Confirm(RequestBase<Model.ScanCodeOrderMasterModel> param);

        /// <summary>
        /// 预点菜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult ConfirmPreOrdering(RequestBase<Model.ScanCodeOrderMasterModel> param);

        /// <summary>
        /// Raw string entry point shared in shape with ISocketMember and ISocketTable.
        /// </summary>
        APIResult GetClientData(string strParam);

        /// <summary>
        /// 获取订单信息
        /// </summary>
        /// <param name="evmetor_uuid"></param>
        /// <param name="billno"></param>
        /// <param name="evmetor_tno"></param>
        /// <param name="kind"></param>
        /// <param name="sxid"></param>
        /// <param name="phoneno"></param>
        /// <returns></returns>
        APIResult GetOrder(string evmetor_uuid, string billno, string evmetor_tno, string kind, string sxid, string phoneno, bool isdiscount);

        /// <summary>
        /// 会员支付（除微信支付宝外）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        APIResult MemberPay(MemberPayRequest request);

        /// <summary>
        /// 支付回调
        /// </summary>
        /// <param name="payRequest"></param>
        /// <returns></returns>
        APIResult PayOrder(Model.PayInfo payRequest);

        /// <summary>
        /// 扫码点菜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        APIResult RequestOfflineData(RequestBase<Model.ScanCodeOrderMasterModel> param);

        /// <summary>
        /// 退菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="operId"></param>
        /// <param name="tableNo"></param>
        /// <param name="dishIntId"></param>
        /// <param name="dishNo"></param>
        /// <param name="orderQty"></param>
        /// <param name="returnQty"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        APIResult ReturnOrderDish(string uuid, string operId, string tableNo, string dishIntId, string dishNo, decimal orderQty, int returnQty, string reason);

        /// <summary>
        /// 赠菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="dishIntId"></param>
        /// <param name="dishNo"></param>
        /// <param name="presentFlag"></param>
        /// <param name="memo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult PresentDish(string uuid, string tableNo, string dishIntId, string dishNo, string presentFlag, string memo, string operId);

        /// <summary>
        /// 起菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="dishNo"></param>
        /// <param name="dishIntId"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult DishMakeOut(string uuid, string tableNo, string dishNo, string dishIntId, string operId);

        /// <summary>
        /// 换台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="originalTableNo"></param>
        /// <param name="newTableNo"></param>
        /// <param name="dishIntId"></param>
        /// <param name="dishNo"></param>
        /// <param name="num"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ChangeDish(string uuid, string originalTableNo, string newTableNo, string dishIntId, string dishNo, string num, string operId);

        /// <summary>
        /// 结算信息提示
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="cardno"></param>
        /// <returns></returns>
        APIResult GetSaleInformation(string billno, string tableno, string cardno);

        /// <summary>
        /// 预结单打印
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult PreCheckOutPrint(string billno, string tableno, string operId);
    }
}
