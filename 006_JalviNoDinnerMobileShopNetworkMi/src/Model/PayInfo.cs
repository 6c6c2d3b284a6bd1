using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 结账请求实体类
    /// </summary>
    public class PayInfo
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string tno { get; set; }
        /// <summary>
        /// 是否后付 0表示先付
        /// </summary>
        public string afterpay { get; set; }
        /// <summary>
        /// 优惠券信息
        /// </summary>
        public string ticketno { get; set; }
        /// <summary>
        /// 优惠券金额
        /// </summary>
        public decimal ticketamt { get; set; }
        /// <summary>
        /// Carried next to ReturnPayOrder.num_buyprice, which has the same name.
        /// </summary>
        public decimal num_buyprice { get; set; }
        /// <summary>
        /// 防盗刷验证码
        /// </summary>
        public string sk { get; set; }
        /// <summary>
        /// 优惠促销计划
        /// </summary>
        public string intducid { get; set; }
        /// <summary>
        /// 优惠促销金额
        /// </summary>
        public decimal intducamt { get; set; }
        /// <summary>
        /// The meaning of these numeric promotion values is not defined here; they travel together
        /// with intducid and intducamt.
        /// </summary>
        public int intductype { get; set; }
        public int intducnum { get; set; }
        /// <summary>
        /// Holds the order being settled, including its detail lines.
        /// </summary>
        public ReturnPayOrder Data { get; set; }
        /// <summary>
        /// 用户id
        /// </summary>
        public string sxid { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string phoneno { get; set; }
        /// <summary>
        /// 组合支付形式的付款码
        /// </summary>
        public string payCode { get; set; }
        /// <summary>
        /// 总结算金额
        /// </summary>
        public decimal total_cost { get; set; }
        /// <summary>
        /// Matches ReturnPayOrder.mlje, which has the same name.
        /// </summary>
        public decimal mlje { get; set; }
        public string pay_way { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string operId { get; set; }
        /// <summary>
        /// 免单金额
        /// </summary>
        public decimal miandanAmount { get; set; }
        public string miandanReason { get; set; }
        /// <summary>
        /// 优惠券抵扣金额
        /// </summary>
        public decimal voucherTicketAmount { get; set; }
        public string voucherTicketNo { get; set; }
        /// <summary>
        /// 结账支付信息;格式例子：你好@1.0@微信@WX;范例：支付标志@支付金额@支付方式名称@支付编码 （rtspec.num3：标识此次支付类型：0.未输入密码或次数为0、1.绑定卡号未输入密码、2.附属卡号）
        /// </summary>
        public List<OtherPayMode> otherPayInfo { get; set; }
    }
}
