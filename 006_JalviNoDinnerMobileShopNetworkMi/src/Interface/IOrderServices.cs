using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side order and payment contract. The socket side ISocketOrder wraps several of
    /// these calls in request models, so parameters added here usually need a matching field in
    /// PayInfo, MemberPayRequest or ScanCodeOrderMasterModel as well.
    /// </summary>
    public interface IOrderServices : IBaseBusiness
    {
        /// <summary>
        /// 获取结账方式
        /// </summary>
        /// <param name="openid"></param>
        /// <param name="phone"></param>
        /// <returns></returns>
        APIResult GetMemberInfo(string openid, string phone, string memberno = "", string sxid = "");

        /// <summary>
        /// 获取账单单号
        /// </summary>
        /// <param name="tableno"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        APIResult GetBillNo(string tableno, string kind);

        /// <summary>
        /// 预点菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="midDishDetailJson"></param>
        /// <param name="midMemos"></param>
        /// <param name="memberJson"></param>
        /// <param name="empno"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult RequestOfflineDataV2(string uuid, string midDishDetailJson, string midMemos, string memberJson, string empno, string operId);

        /// <summary>
        /// 获取账单Id
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <returns></returns>
        APIResult GetOrderIntId(string billno, string tableno);

        /// <summary>
        /// 获取付款单号
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        APIResult GetPayNo(string kind);

        /// <summary>
        /// 判断订单是否已经支付
        /// </summary>
        APIResult CheckOutSum(string billno, string payno, string tableno, string kind, decimal cost, decimal present,
            decimal discount, string memberno, string out_trade_no, string membername, string cardno, string paymode,
            decimal card_remain, decimal card_point, int personnum, decimal MJJE, string ticketno, decimal ticketamt,
            decimal num_payrealamount, bool isRetry, string sxid, string cancelmemdis, decimal mlje, string vch_cardnumber,
            string typeno, string typename, decimal num_buyprice, string vch_tel, string wx_sub_openid, decimal intducpoint,
            decimal intducamt, string plusid, string operId, decimal miandanAmount, string voucherTicketNo, decimal voucherTicketAmount, List<OtherPayMode> otherPayModeInfo, MemberInfo secmember, string miandanReason);

        /// <summary>
        /// 订单确认
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="midDishDetailJson"></param>
        /// <param name="midMemosJson"></param>
        /// <param name="int_people"></param>
        /// <param name="empno"></param>
        /// <param name="uid"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult Confirm(string uuid, string midDishDetailJson, string midMemosJson, int int_people, string empno, string uid, string operId);

        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="evmetor_uuid"></param>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        APIResult GetOrder(string evmetor_uuid, string billno, string tableno, string kind, string memberJson, bool isDiscount);

        /// <summary>
        /// 会员支付
        /// </summary>
        /// <param name="sxid"></param>
        /// <param name="phoneno"></param>
        /// <param name="afterpay"></param>
        /// <param name="amount"></param>
        /// <param name="ticketno"></param>
        /// <param name="ticketamt"></param>
        /// <param name="num_buyprice"></param>
        /// <param name="sk"></param>
        /// <param name="intducid"></param>
        /// <param name="intducamt"></param>
        /// <param name="intductype"></param>
        /// <param name="intducnum"></param>
        /// <param name="memberno"></param>
        /// <returns></returns>
        APIResult MemberPay(string sxid, string phoneno, string afterpay, decimal amount, string ticketno,
            decimal ticketamt, decimal num_buyprice, string sk, string intducid, decimal intducamt,
            int intductype, int intducnum, string memberno, string operId, decimal miandanAmount,
            string voucherTicketNo, decimal voucherTicketAmount, ReturnPayOrder order, string miandanReason);


        /// <summary>
        /// 缓存支付订单
        /// </summary>
        /// <param name="sxid"></param>
        /// <param name="phoneno"></param>
        /// <param name="afterpay"></param>
        /// <param name="ticketno"></param>
        /// <param name="ticketamt"></param>
        /// <param name="num_buyprice"></param>
        /// <param name="sk"></param>
        /// <param name="intducid"></param>
        /// <param name="intducamt"></param>
        /// <param name="intductype"></param>
        /// <param name="intducnum"></param>
        /// <returns></returns>
        APIResult CachePayOrder(string sxid, string phoneno, string afterpay,
            string ticketno, decimal ticketamt, decimal num_buyprice, string sk,
            string intducid, decimal intducamt, int intductype, int intducnum, string operId, ReturnPayOrder order);

        /// <summary>
        /// 支付回调接口
        /// </summary>
        /// <param name="sxid"></param>
        /// <param name="phoneno"></param>
        /// <param name="payCode"></param>
        /// <param name="afterPay"></param>
        /// <param name="operId"></param>
        /// <param name="miandanAmount"></param>
        /// <param name="voucherTicketNo"></param>
        /// <param name="voucherTicketAmount"></param>
        /// <returns></returns>
        APIResult PayCallback(string sxid, string phoneno, string payCode, decimal total_cost, decimal mlje, string pay_way, string afterPay,
            string operId, decimal miandanAmount, string voucherTicketNo, decimal voucherTicketAmount, List<OtherPayMode> otherPayModeInfo, ReturnPayOrder sorder, string miandanReason);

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
        APIResult ReturnDish(string uuid, string operId, string tableNo, string dishIntId, string dishNo, int orderQty, int returnQty, string reason);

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
