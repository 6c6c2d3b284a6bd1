/*
 * Contract for the dine-in order service, extending a shared socket-service base. Calls cover
 * configuration, bill and pay numbers, dish discounts and tickets, checkout and table state.
 * Depending on the call, members are passed as memberno, as memberJson text or as MemberInfo
 * objects. Most calls return APIResult, while a few return text, a list or nothing.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>堂食订单服务</summary>
    public interface IOrderClientService : JALVINO.BCP.ISocketServiceBase
    {
        APIResult GetConfig();
        APIResult GetHQConfig();
        APIResult SaveConfig(string shopmode, string paymode, string fastmode, string qucantip, Boolean isempcheck);
        /// <summary>
        /// Returns plain text rather than an APIResult; operdate may be null.
        /// </summary>
        string GetCheckText(string itemNo, DateTime? operdate);
        APIResult GetBillNo(string tableno, string kind);
        void DeleteDish(string billno, string tableno);
        APIResult OrderDishDis(string billno, string memberJson, string disfav_memo);
        /// <summary>
        /// Takes the member as a MemberInfo object, while OrderDishDis and GetOrder take it as JSON
        /// text.
        /// </summary>
        APIResult ReturnOrder(string billno, string kind, string tableno, MemberInfo member);
        APIResult GetDishFavDisTicket(string memberno, string branchno);
        APIResult CheckDisTicket(string memberno, string branchno, string billno, string tableno);
        APIResult HxDishDisFav(DisTicket disTicket);
        /// <summary>
        /// Dish lines and memos arrive as JSON strings, as they do for Confirm.
        /// </summary>
        APIResult RequestOfflineDataV2(string midDishDetailJson, string midMemosJson, string memberJson, string empno, string disfav_memo);
        APIResult GetPayNo(string kind);
        APIResult CheckPay(string billno, string tableno, string kind);
        APIResult CheckOutTicket(string payno, string memberno, string ticketno, decimal amt, string ch_branchno);
        /// <summary>
        /// Thirty-three parameters, with the member given as memberno text and also as the
        /// MemberInfo secmember. Long runs of adjacent strings and decimals mean a swapped argument
        /// still compiles, so callers must match positions exactly.
        /// </summary>
        APIResult CheckOutSum(string billno, string payno, string tableno, string kind, decimal cost, decimal present, decimal discount, string memberno, string out_trade_no, string membername, string cardno, string paymode, decimal card_remain, decimal card_point, int personnum, decimal MJJE, string ticketno, decimal ticketamt, decimal num_payrealamount, bool isRetry, string sxid, string cancelmemdis, decimal mlje, string vch_cardnumber, string typeno, string typename, decimal num_buyprice, string vch_tel, string wx_sub_openid, decimal intducpoint, decimal intducamt, string plusid , MemberInfo secmember);
        /// <summary>
        /// Returns nothing, unlike the other checkout calls.
        /// </summary>
        void CheckOutBalanceError(string billno, string payno, string tableno, decimal num_amount, string retmess);
        APIResult CheckOutPay(string payno, decimal amt, string memberJson, string branchno);
        APIResult Confirm(string midDishDetailJson, string midMemosJson, int int_people, string empno, string uid);
        APIResult GetOrder(string tableno, string kind, string memberJson, bool isDiscount, string disfav_memo);
        APIResult TableWaitBalacnce(string billno, string tableno);
        APIResult GetOrderIntId(string billno, string tableno);
        /// <summary>
        /// These three calls each take a whole list of items at once.
        /// </summary>
        APIResult DishFavTicketsCheck(List<DishFavTicketCheck> dishFavTicketChecks);
        APIResult OrderDishDishFav(List<OrderDishDishFav> orderDishDishFavs);
        APIResult CheckOutDishFavTicket(List<CheckOutDishFavTicket> checkOutDishFavTicket);
        APIResult SaleSendTicket(string memberno, string billno, string tableno, string payno, string branchNo, decimal idec_gift);
        APIResult SaleFirstSendTicketCheck(string memberno, string billno);
        APIResult SaleFirstSendTicket(string memberno, string billno, string tableno, string payno, string branchNo);
        APIResult GetGiftAmount(string billno, string tableno, string payno);
        APIResult GetTableState(string tableno);
        /// <summary>
        /// Returns a List of TeaFee directly instead of an APIResult.
        /// </summary>
        List<TeaFee> GetTeaFeeList(string tableno);
        APIResult WaiterConfirm(string type, string tableno, string empno, string memo);
        APIResult GetMaxCheckDate(string tableno);
        APIResult SaleTicketGetDepositNo(string memberno, string branchNo);
        APIResult GetSaleTicketUseType(string ch_depositno);
        APIResult SaleTicketDishTypeAmt(TicketDishTypeAmt model);
        /// <summary>
        /// List form of SaleTicketDishTypeAmt, which takes a single TicketDishTypeAmt.
        /// </summary>
        APIResult SaleTicketTask(List<TicketDishTypeAmt> models);
        APIResult SaleSendTicketProd();
    }
}
