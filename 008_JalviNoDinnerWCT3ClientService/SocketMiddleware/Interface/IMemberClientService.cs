/*
 * Contract for the member service: registration and lookup, recharge and payment, points, tickets,
 * commission and secondary-card binding. Most calls return APIResult; a few return a domain
 * object, a bool or nothing. Members are passed as memberno text, as memberJson text or as
 * objects. Many signatures place several strings or decimals side by side, so positional calls
 * must follow each signature exactly.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>会员服务</summary>
    public interface IMemberClientService
    {
        APIResult BuyPlusMember(string memberno, string sxid, string plus_id, string outtradeno, DateTime tradedate);
        APIResult LoginRegist(LoginViewModel loginViewModel);
        /// <summary>
        /// Takes openid, phone, memberno, sxid, whereas GetMember and GetMemberMini below take the
        /// same four keys with sxid first and openid last; a swap still compiles.
        /// </summary>
        APIResult GetMemberInfo(string openid, string phone, string memberno, string sxid);
        /// <summary>
        /// One-key overload that returns the member object itself rather than an APIResult.
        /// </summary>
        MemberInfo GetMember(string memberno);
        MemberInfoMini GetMemberMini(string sxid, string phone, string memberno, string openid);
        MemberInfo GetMember(string sxid, string phone, string memberno, string openid);
        /// <summary>
        /// Returns a bare bool, unlike LoginRegist, which takes the same model and returns
        /// APIResult.
        /// </summary>
        bool Regist(LoginViewModel loginViewModel);
        APIResult GetDepositPresent(string memberno,string branchNo, decimal floatRecharge_amount);
        APIResult GetDepositPresentPreView(string depositno);
        APIResult GetPresent(string memberno, decimal amount);
        /// <summary>
        /// Twelve parameters, with memberno last after the amounts, flow numbers and pay codes. Two
        /// decimals, an int and nine strings sit next to each other, so a wrong argument order goes
        /// unnoticed by the compiler.
        /// </summary>
        APIResult RechargeOrPay(string branchno, string sxid, string phoneno, decimal amount, decimal present_amount, string wx_flow_no, string tableno, string MarketingPlanNo, int OtherPresentID, string pay_way, string oper_type, string memberno);
        APIResult GetPointSecond(string memberno, decimal ldec_point_all);
        /// <summary>
        /// The member travels as JSON text here rather than as a memberno.
        /// </summary>
        APIResult GetPointFirst(string tableno, string billno, string payno, string memberJson, decimal payamount);
        APIResult GetPointFirstBySeries(string payno, string memberJson, string dishTyoeCalcJson);
        APIResult GetPointSeriesType(string typeno);
        APIResult CheckOutPoint(string payno, string memberno, decimal point, string branchno, decimal amount);
        void AddMemberPointRecord(string branchno, string memberno, decimal num_point, string cardno, string payno);
        /// <summary>
        /// Paged like the other list calls: page index, then page size.
        /// </summary>
        APIResult GetDepositlList(string memberno, int pageIndex, int pageSize);
        APIResult GetDepositlPayList(string memberno, int pageIndex, int pageSize);
        APIResult GetPointList(string memberno, int pageIndex, int pageSize);
        APIResult GetCompanyInfo();
        APIResult SendTicket(string memberno, string vch_ticketname, DateTime begin, DateTime end, decimal num, decimal ticket_amt, decimal num_amt, DateTime begin_time, DateTime end_time, string origin, decimal num_buyprice, string ls_mess, string vch_branchno);
        /// <summary>
        /// Shares its first ten parameters with SendTicket, then takes ticket type, share number
        /// and the previous member number instead of price, message and branch.
        /// </summary>
        APIResult SendTicketShare(string memberno, string vch_ticketname, DateTime begin, DateTime end, decimal num, decimal ticket_amt, decimal num_amt, DateTime begin_time, DateTime end_time, string origin, string ticket_type, string share_ticketno, string oldmemberno);
        APIResult GetTikets(string memberno, decimal adecamt, string branchno);
        APIResult GetAllTikets(string memberno, int pageIndex, int pageSize);
        APIResult GetAllUseOrLimitTikets(string memberno, int pageIndex, int pageSize);
        APIResult GetAllTiketsPreView(string ch_depositno, string ch_deposittype);
        APIResult GetDishFavTikets(string memberno, string dishnos, string branchno);
        APIResult GetPrivilege(string memberno);
        APIResult LotterySignPoint(string memberno, decimal point, string as_type);
        APIResult PointPay(string memberno, decimal point, string as_type, string payno, string as_memo_ag, string branchno);
        APIResult GetTicketInfo(string memberno, string ticketno);
        /// <summary>
        /// Preview variants address a ticket by deposit number, deposit type and flow id instead of
        /// memberno and ticketno.
        /// </summary>
        APIResult GetTicketInfoPreView(string ch_depositno, string ch_deposittype, int int_flowid);
        APIResult GetDishTicketInfo(string memberno, string ticketno, int int_id);
        APIResult GetDishTicketInfoPreview(string ch_depositno, string ch_deposittype, int int_flowid);
        APIResult GetMemberInfoForBind(string phoneno);
        APIResult MemberChangeBind(string sxid, string phoneno, string shopId, string memberno_new, string memberno_old, string oper_type, string birthday, string wx_sub_openid);
        /// <summary>
        /// Takes page size before page index, the reverse of the other paged methods.
        /// </summary>
        APIResult GetDishFavTicketDefine(int pagesize, int pageindex);
        /// <summary>
        /// Dates and times arrive as strings here, while SendTicket takes them as DateTime.
        /// </summary>
        APIResult SendDishTicket(string memberno, string dishfavno, int num, string begin, string end, string begin_time, string end_time, decimal num_buyprice, string ls_mess, string vch_branchno);
        APIResult PointDeal(string as_memberno, decimal ldec_point);
        APIResult GetTicketTypeSetting();
        APIResult GetMemberTypes();
        APIResult GetPlusMemberTypes();
        APIResult Deposituse(string vch_memberno, string vch_depositno);
        APIResult PlusCheckOut(string payno, string memberno, decimal cost, decimal plusdisc, string branchno);
        APIResult EditMemberInfo(string memberNo, string name, string birthday, string sex, string address);
        /// <summary>
        /// Same first five parameters as EditMemberInfo, followed by identity number, email, flavor
        /// and an int is_ws.
        /// </summary>
        APIResult EditMemberInfo2(string memberNo, string name, string birthday, string sex, string address, string idNumber, string email, string flavor,int is_ws);
        APIResult QueueUpdateMember(string number, string sxidoropenid, string flowid);
        APIResult GetCommissionSituation(string memberno);
        APIResult GetCommissionEtc(string memberno);
        APIResult GetCommissionUnregistered(string memberno);
        APIResult CheckTypeUse(string memberno, string branchno);
        APIResult CheckOutPrint(string billno, string payno, string tableno, string memberno, decimal num_point, string type, string kind);
        APIResult MHQDeposit(string branchno, string memberno, string vch_cardno, decimal adec_deposit, decimal adec_realamount, string pay_mode, string out_trade_no);
        APIResult MDrinkQuery(string memberno, string phoneno);
        APIResult SendTicketPresent(string memberno_old, string memberno_new, string tickettype, string ticketno, string int_id);
        APIResult GetPointChange(string memberno);
        void SetParameter(string parm, string value, string explain);
        APIResult GetCanBindSecCards(string mobile);
        APIResult GetBindedSeccards(string mobile);
        APIResult GetSeccards(string openid);
        APIResult UnBindSecCards(string memberno, string openid);
        /// <summary>
        /// Takes memberno and openid in the same order as UnBindSecCards.
        /// </summary>
        APIResult BindSecCards(string memberno, string openid);
    }
}
