/*
 * Socket service for takeaway orders over their whole life: bill and payment numbers, confirming
 * and finishing, member and dish discounts, checkout and payment, returns, and gift tickets after
 * a sale. Most methods return APIResult. GetCheckText returns a plain string, and DeleteDish and
 * CheckOutBalanceError return nothing, so those three report no state back.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>外卖订单服务</summary>
    public interface IWMOrderClientService : JALVINO.BCP.ISocketServiceBase
    {
        /// <summary>
        /// Order lines and memos arrive as JSON text, while OrderDishDishFav and
        /// DishFavTicketsCheck take typed lists.
        /// </summary>
        APIResult Confirm(string midDishDetailJson,string midMemosJson, string vch_address, string vch_person, string vch_tel, DateTime dt_deliver, string payno, string ch_wxpayno, string vch_wbillno, string dayseq, string vch_memo);
        /// <summary>
        /// Spelled Finnish. It takes the same delivery fields as Confirm but names the order by
        /// billno instead of sending its lines.
        /// </summary>
        APIResult Finnish(string billno, string vch_address, string vch_person, string vch_tel, DateTime dt_deliver, string payno, string ch_wxpayno, string vch_wbillno, string dayseq, string vch_memo);
        string GetCheckText(string itemNo, DateTime? operdate);
        APIResult GetBillNo(string kind);
        void DeleteDish(string billno,string tableno);
        APIResult GetOrderIntId(string billno, string tableno);
        APIResult GetOrderState(string billno);
        APIResult GetPayNo(string kind);
        /// <summary>
        /// addRessType is an int here and in OrderDishDis but a string in CheckOutSum and
        /// CheckOutBalanceError, so callers must convert between the two forms.
        /// </summary>
        APIResult RequestOfflineDataV2(string midDishDetailJson, string midMemosJson,string memberJson, int addRessType);
        APIResult OrderDishDis(string billno, string memberJson,int addRessType);
        APIResult ReturnOrder(string billno, string kind, string tableno, MemberInfo member);
        APIResult OrderDishDishFav(List<OrderDishDishFav> orderDishDishFavs);
        APIResult CheckOutDishFavTicket(List<CheckOutDishFavTicket> checkOutDishFavTicket);
        APIResult CheckOutTicket(string payno, string memberno, string ticketno, decimal amt, string ch_branchno);
        /// <summary>
        /// The whole checkout goes in one call. isRetry flags a repeated attempt, and secmember is
        /// a MemberInfo object passed beside the memberno and membername strings.
        /// </summary>
        APIResult CheckOutSum(string billno, string payno, string tableno, string kind, decimal cost, decimal present, decimal discount, string memberno, string out_trade_no, string membername, string cardno, string paymode, decimal card_remain, decimal card_point, int personnum, decimal MJJE, string ticketno, decimal ticketamt, decimal num_payrealamount, bool isRetry, string addRessType, string sxid, string cancelmemdis, decimal mlje, string vch_cardnumber, string typeno, string typename, decimal num_buyprice, string vch_tel, string wx_sub_openid, decimal intducpoint, decimal intducamt, string plusid, MemberInfo secmember);
        void CheckOutBalanceError(string billno, string payno,string tableno,decimal num_amount,string retmess,string addRessType);
        APIResult CheckOutPay(string payno, decimal amt, string memberJson, string branchno);
        APIResult GetGiftAmount(string billno, string tableno, string payno);
        APIResult SaleSendTicket(string memberno, string billno, string tableno, string payno, string branchNo, decimal idec_gift);
        APIResult SaleFirstSendTicketCheck(string memberno, string billno);
        APIResult SaleFirstSendTicket(string memberno, string billno, string tableno, string payno, string branchNo);
        APIResult CheckPay(string billno, string tableno, string kind);
        APIResult DishFavTicketsCheck(List<DishFavTicketCheck> dishFavTicketChecks);
        APIResult SaleTicketGetDepositNo(string memberno, string branchNo);
        APIResult GetSaleTicketUseType(string ch_depositno);
        APIResult SaleTicketDishTypeAmt(TicketDishTypeAmt model);
        APIResult SaleTicketTask(List<TicketDishTypeAmt> models);
        APIResult SaleSendTicketProd();
    }
}
