using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 打折方案头
    /// </summary>
    public class Cybr_bt_project
    {
    }

    /// <summary>
    /// 打折方案明细
    /// </summary>
    public class Cybr_bt_project_detail
    {
    }

    /// <summary>
    /// 会员充值请求（字段同 IMemberServices.MemberRecharge 的参数）
    /// </summary>
    public class MemberRecharge
    {
        public string uuid { get; set; }
        public string rechargeAmount { get; set; }
        public string memberNo { get; set; }
        public string planid { get; set; }
        public string paymode { get; set; }
        public string payCode { get; set; }
        public string operId { get; set; }
    }

    /// <summary>
    /// 会员支付请求（字段同 IOrderServices.MemberPay 的参数）
    /// </summary>
    public class MemberPayRequest
    {
        public string sxid { get; set; }
        public string phoneno { get; set; }
        public string afterpay { get; set; }
        public decimal amount { get; set; }
        public string ticketno { get; set; }
        public decimal ticketamt { get; set; }
        public decimal num_buyprice { get; set; }
        public string sk { get; set; }
        public string intducid { get; set; }
        public decimal intducamt { get; set; }
        public int intductype { get; set; }
        public int intducnum { get; set; }
        public string memberno { get; set; }
        public string operId { get; set; }
        public decimal miandanAmount { get; set; }
        public string voucherTicketNo { get; set; }
        public decimal voucherTicketAmount { get; set; }
        public ReturnPayOrder order { get; set; }
        public string miandanReason { get; set; }
    }

    /// <summary>
    /// 出库单实体对象
    /// </summary>
    [Serializable]
    public class CkMaster
    {
        public string SheetNo { get; set; }
        public string Memo { get; set; }
        public string OperId { get; set; }
        public string Deptno { get; set; }
        public string BM { get; set; }
        public string Type { get; set; }
        public IList<RkDetail> Details { get; set; }
    }

    /// <summary>
    /// 直配单实体对象
    /// </summary>
    [Serializable]
    public class DirectMaster
    {
        public string SheetNo { get; set; }
        public string Memo { get; set; }
        public string OperId { get; set; }
        public string Deptno { get; set; }
        public string ProviderNo { get; set; }
        public IList<RkDetail> Details { get; set; }
    }

    /// <summary>
    /// 菜式系列
    /// </summary>
    public class DishSeriesModel
    {
    }
}
