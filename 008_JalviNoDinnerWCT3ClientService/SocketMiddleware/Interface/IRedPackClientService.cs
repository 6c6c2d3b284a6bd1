/*
 * Declares the socket service for binding staff, paying cash to members and keeping red-packet
 * records. WxRedPackMgr uses three of its methods in a fixed order: it calls SubCashAmount before
 * a payment and UpdateSendCash after it. On a retry it looks up the earlier trade with
 * GetSendCashTradeInfoForSuccess instead.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>红包与提现服务</summary>
    public interface IRedPackClientService : JALVINO.BCP.ISocketServiceBase
    {
        APIResult BindEmp(EmpBindInfo info);
        /// <summary>
        /// Takes no amount, unlike WxRedPackMgr.SendCash, which receives amt itself.
        /// </summary>
        APIResult SendCash(string tradeid, string appid, string sub_openid, string sxid, string memberno, string membername, bool isretry);
        CommissionSituation GetCommissionSituation(string memberno);
        /// <summary>
        /// WxRedPackMgr treats a null return as an unknown trade and state "1" as already paid.
        /// </summary>
        SendCashRecord GetSendCashTradeInfoForSuccess(string tradeid);
        APIResult SubCashAmount(SendCashRecord tradeinfo);
        APIResult UpdateSendCash(SendCashRecord tradeinfo);
        APIResult QueryTradeInfos(string memberno, int pageIndex, int pageSize, string query_type);
        List<EmployeeRedPackage> GetEmployeeRedPackage();
        void RedPagageCntUpdate(string redpagno);
        void EmpRedPagageUpdate(string result, string reason, string redpagno, string orderno);
        List<WXRedPackage> GetWXRedPackage();
        void WXRedPagageCntUpdate(string branchno, string payno);
        void WXRedPagageFlag(string branchno, string payno);
        void WXRedPagageDetailFlag(string branchno, string payno, string orderno, int intorder, decimal amount, string status, string openid);
    }
}
