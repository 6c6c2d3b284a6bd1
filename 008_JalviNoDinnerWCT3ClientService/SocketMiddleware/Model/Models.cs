/*
 * Data carriers for the socket services and the WeChat helpers. They cover order lines and memos,
 * ticket and dish-discount requests, withdrawal records, queued WeChat messages and red packets,
 * store and head-office settings, and views of members, points, deposits and queues. Each model
 * class has only auto-properties, with no logic and no initial values. Every reference property
 * therefore starts null and every number starts at zero until a caller or deserializer fills it.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Model
{
    /// <summary>会员信息（简）</summary>
    public class MemberInfoMini
    {
        /// <summary>
        /// money and vch_realamount are strings kept beside the decimals amount and realamount, and
        /// nothing in this class converts between the two forms.
        /// </summary>
        public string memberno { get; set; }
        public string money { get; set; }
        public string vch_realamount { get; set; }
        public decimal amount { get; set; }
        public decimal realamount { get; set; }
    }

    /// <summary>登录注册信息</summary>
    public class LoginViewModel
    {
        /// <summary>
        /// Every field but IsForce is a string, Birthday included, so the date format is whatever
        /// the sender uses.
        /// </summary>
        public string Birthday { get; set; }
        public string BranchNo { get; set; }
        public string EmpNo { get; set; }
        public string NickName { get; set; }
        public string OldMmberNo { get; set; }
        public string OpenId { get; set; }
        public string OperType { get; set; }
        public string PhoneNo { get; set; }
        public string SXId { get; set; }
        public string Sex { get; set; }
        public bool IsForce { get; set; }
    }

    /// <summary>点菜明细（中间表）</summary>
    public class cybr_u_tmp_orderdish
    {
        /// <summary>
        /// One ordered dish row. It carries the same billno and tableno pair that
        /// IWMOrderClientService methods such as DeleteDish and GetOrderIntId take.
        /// </summary>
        public int id { get; set; }
        public string billno { get; set; }
        public string tableno { get; set; }
        public string dishno { get; set; }
        public string spec { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities such as 0.5 fit.
        /// </summary>
        public decimal num { get; set; }
        public decimal price { get; set; }
        public decimal price_org { get; set; }
        public decimal amt_change { get; set; }
        public decimal amt_add { get; set; }
        public string change_dish { get; set; }
        public string suitflag { get; set; }
        public string suitno { get; set; }
        public string seatflag { get; set; }
        public string dishflag { get; set; }
        public string weigh { get; set; }
        public string special { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no time. IWMOrderClientService.GetCheckText also takes a
        /// nullable operdate.
        /// </summary>
        public DateTime? operdate { get; set; }
        public int discount { get; set; }
        public string vch_print_memo { get; set; }
    }

    /// <summary>点菜做法（中间表）</summary>
    public class cybr_u_orderdish_memo
    {
        /// <summary>
        /// One memo row. It repeats the billno and tableno pair of cybr_u_tmp_orderdish and adds
        /// its own id and int_pm_id.
        /// </summary>
        public int id { get; set; }
        public int int_pm_id { get; set; }
        public string billno { get; set; }
        public string tableno { get; set; }
        public string type { get; set; }
        public string no { get; set; }
        public string print_memo { get; set; }
        public decimal num { get; set; }
        public decimal price { get; set; }
        public string qtyflag { get; set; }
        public string hand { get; set; }
        public string weigh { get; set; }
    }

    /// <summary>消费赠券的菜品类别金额</summary>
    public class TicketDishTypeAmt
    {
        /// <summary>
        /// Passed singly to SaleTicketDishTypeAmt and as a list to SaleTicketTask. depositno and
        /// ticket_usetype are text, as are the ch_depositno that GetSaleTicketUseType takes and
        /// SaleTicketGetDepositNo's arguments.
        /// </summary>
        public string billno { get; set; }
        public string branchno { get; set; }
        public string depositno { get; set; }
        public string dishtypeno { get; set; }
        public string memberno { get; set; }
        public string payno { get; set; }
        public string tableno { get; set; }
        public string ticket_usetype { get; set; }
        /// <summary>
        /// Spelled num_amout. Anything that maps properties by name, such as JSON serialization,
        /// must use this exact spelling.
        /// </summary>
        public decimal num_amout { get; set; }
    }

    /// <summary>菜品优惠（下单）</summary>
    public class OrderDishDishFav
    {
        /// <summary>
        /// Sent as a list to IWMOrderClientService.OrderDishDishFav. num_buyprice, vch_typeno,
        /// vch_typename and vch_tel also appear, as num_buyprice, typeno, typename and vch_tel,
        /// among the CheckOutSum parameters.
        /// </summary>
        public string memberno { get; set; }
        public string billno { get; set; }
        public string tableno { get; set; }
        public int int_id { get; set; }
        public string fav_type { get; set; }
        public decimal ticket_amt { get; set; }
        public string ch_dishfavno { get; set; }
        public int int_id_fav { get; set; }
        public decimal num_buyprice { get; set; }
        public string membername { get; set; }
        public string vch_typeno { get; set; }
        public string vch_typename { get; set; }
        public string vch_tel { get; set; }
        public string branchno { get; set; }
    }

    /// <summary>菜品优惠券检查</summary>
    public class DishFavTicketCheck
    {
        /// <summary>
        /// Sent as a list to DishFavTicketsCheck, which returns a single APIResult for the whole
        /// list.
        /// </summary>
        public string memberno { get; set; }
        public string ch_dishfavno { get; set; }
        public string dishno { get; set; }
        public string vch_spec { get; set; }
        /// <summary>
        /// A string, while the integer ids elsewhere in these models use int.
        /// </summary>
        public string al_dishfavid { get; set; }
        public string vch_branchno { get; set; }
    }

    /// <summary>菜品优惠券结账</summary>
    public class CheckOutDishFavTicket
    {
        /// <summary>
        /// Sent as a list to CheckOutDishFavTicket. Its payno and ch_branchno match the names of
        /// CheckOutTicket's parameters.
        /// </summary>
        public string payno { get; set; }
        public string memberno { get; set; }
        public string ch_dishfavno { get; set; }
        public string ch_branchno { get; set; }
        public string al_flowid { get; set; }
        public string al_dishfavid { get; set; }
    }

    /// <summary>菜品折扣券</summary>
    public class DisTicket
    {
        public int int_id { get; set; }
        public string memberno { get; set; }
        public string payno { get; set; }
        public string dishfavno { get; set; }
        public string branchno { get; set; }
    }

    /// <summary>提现记录</summary>
    public class SendCashRecord
    {
        /// <summary>
        /// WxRedPackMgr keeps one withdrawal in this class while it works. A new record starts with
        /// state "0". On success it moves to "1" with payno and paydate set; on failure it moves to
        /// "2" with errmsg set. Either way UpdateSendCash then stores it.
        /// </summary>
        public string tradeid { get; set; }
        public string appid { get; set; }
        /// <summary>
        /// On a first attempt this is filled from the sub_openid argument.
        /// </summary>
        public string openid { get; set; }
        /// <summary>
        /// Held in whole currency units with decimals. WxRedPackMgr sends amount times 100, rounded
        /// to an integer, so 12.34 goes out as 1234.
        /// </summary>
        public decimal amount { get; set; }
        public string memberno { get; set; }
        public string membername { get; set; }
        public string sxid { get; set; }
        public string state { get; set; }
        public string errmsg { get; set; }
        public string payno { get; set; }
        /// <summary>
        /// Null on a new record. WxRedPackMgr sets it to the local time only when WeChat reports
        /// success.
        /// </summary>
        public DateTime? paydate { get; set; }
    }

    /// <summary>佣金情况</summary>
    public class CommissionSituation
    {
        /// <summary>
        /// Returned by GetCommissionSituation for one member. ReCashOpen is text, while the amount,
        /// limit and max are decimals.
        /// </summary>
        public string ReCashOpen { get; set; }
        public decimal ReCashAmt { get; set; }
        public decimal ReCashLimit { get; set; }
        public decimal ReCashMax { get; set; }
    }

    /// <summary>员工绑定信息</summary>
    public class EmpBindInfo
    {
        /// <summary>
        /// Passed whole to BindEmp.
        /// </summary>
        public string empno { get; set; }
        /// <summary>
        /// Holds whatever form the caller puts in, since nothing in this class transforms it.
        /// </summary>
        public string emppwd { get; set; }
        public string branchno { get; set; }
        public string sxid { get; set; }
    }

    /// <summary>积分商城订单</summary>
    public class WxSimMiddleOrder
    {
        /// <summary>
        /// Money and point figures are decimals and product_cnt is an int.
        /// </summary>
        public string order_sn { get; set; }
        public string member_no { get; set; }
        public string customer_name { get; set; }
        public string customer_tel { get; set; }
        public string shipping_user { get; set; }
        public string province { get; set; }
        public string city { get; set; }
        public string district { get; set; }
        public string address { get; set; }
        public string payment_method { get; set; }
        public decimal order_money { get; set; }
        public decimal district_money { get; set; }
        public decimal shipping_money { get; set; }
        public decimal payment_money { get; set; }
        public decimal order_point { get; set; }
        /// <summary>
        /// created and pay_time are strings, so their date format is set by whoever fills them.
        /// </summary>
        public string created { get; set; }
        public string pay_time { get; set; }
        public string spu_id { get; set; }
        public string sku_id { get; set; }
        public int product_cnt { get; set; }
        public decimal product_price { get; set; }
        public decimal product_point { get; set; }
        public string product_snapshot { get; set; }
        public string remark { get; set; }
        public string out_trade_no { get; set; }
    }

    /// <summary>外卖固定地址二维码</summary>
    public class t_wm_fixed_address_qrcode
    {
        /// <summary>
        /// Passed whole to AddWMFixedAddressQrcode. StopWMFixedAddressQrcode names the same row by
        /// code alone, with a bool stop flag.
        /// </summary>
        public string code { get; set; }
        public string address { get; set; }
        public string shortname { get; set; }
    }

    /// <summary>门店配置（pr_wct_getconfig）</summary>
    public class ClientConfigModel
    {
        /// <summary>
        /// Every setting is a string, so flag-like values such as isempcheck arrive as text rather
        /// than bool.
        /// </summary>
        public string paymode { get; set; }
        public string fastmode { get; set; }
        public string shopmode { get; set; }
        public string qucantip { get; set; }
        public string isempcheck { get; set; }
        public string UnneceType { get; set; }
        public string WMUnneceType { get; set; }
        /// <summary>
        /// Also present on ClientHQConfigModel. WxRedPackMgr takes its merchant number from
        /// ClientContext.WxMchId, not from either model.
        /// </summary>
        public string sub_mch_id { get; set; }
    }

    /// <summary>总部配置（pr_wct_companyinfo_get）</summary>
    public class ClientHQConfigModel
    {
        public string ch_companyno { get; set; }
        public string vch_company { get; set; }
        public string vch_address { get; set; }
        public string vch_tel { get; set; }
        public string vch_contact { get; set; }
        public string EvmetorPayMerchantCode { get; set; }
        public string sub_mch_id { get; set; }
    }

    /// <summary>按菜品类别计算积分</summary>
    public class DishTyoeCalc
    {
        public string ch_type { get; set; }
        public decimal num_amount { get; set; }
        public decimal num_calc { get; set; }
    }

    /// <summary>会员类型</summary>
    public class VipTypeInfo
    {
        /// <summary>
        /// Privilege repeats these four fields and adds memberno and dt_limit, a date kept as a
        /// string.
        /// </summary>
        public string ch_typeno { get; set; }
        public string vch_typename { get; set; }
        public int int_discount { get; set; }
        public string vch_privilege { get; set; }
    }

    /// <summary>会员特权</summary>
    public class Privilege
    {
        public string memberno { get; set; }
        public string ch_typeno { get; set; }
        public string vch_typename { get; set; }
        public int int_discount { get; set; }
        public string vch_privilege { get; set; }
        public string dt_limit { get; set; }
    }

    /// <summary>桌台状态</summary>
    public class TableState
    {
        public bool IsOpen { get; set; }
        /// <summary>
        /// The TeaFee type comes from the mobile-shop model namespace imported at the top. The list
        /// is null unless set, since nothing here creates it.
        /// </summary>
        public List<TeaFee> TeaFee { get; set; }
    }

    /// <summary>待发送的微信模板消息（pr_wct_get_message_send）</summary>
    public class WxSendMessage
    {
        /// <summary>
        /// A long here, but SendMessageFlag takes an int, so WxSendMsgMgr casts the value down when
        /// it marks the row sent.
        /// </summary>
        public long int_id { get; set; }
        public int int_houser { get; set; }
        public string tex_openid { get; set; }
        public string tex_template_id { get; set; }
        public string tex_title { get; set; }
        public string tex_url { get; set; }
        public string tex_color { get; set; }
        /// <summary>
        /// JSON text that becomes the template's data object. Null or empty sends an empty object.
        /// Text that is not JSON throws inside WxSendMsgMgr, which logs it and leaves the row
        /// unflagged.
        /// </summary>
        public string tex_params { get; set; }
        /// <summary>
        /// WxSendMsgMgr sends messages in ascending order of this value.
        /// </summary>
        public int int_sort { get; set; }
        /// <summary>
        /// Each message carries its own app id and secret. WxSendMsgMgr fetches an access token
        /// with them for every message.
        /// </summary>
        public string tex_appid { get; set; }
        public string tex_appsecret { get; set; }
    }

    /// <summary>微信红包（pr_wxsf_get_red_packet）</summary>
    public class WXRedPackage
    {
        /// <summary>
        /// Returned by GetWXRedPackage. WXRedPagageCntUpdate and WXRedPagageFlag take branchno and
        /// payno. WXRedPagageDetailFlag takes those two plus an order number, an int order, an
        /// amount, a status and an openid.
        /// </summary>
        public string branchno { get; set; }
        public string payno { get; set; }
        public string openid { get; set; }
        public string appid { get; set; }
        public decimal amount { get; set; }
        public int num { get; set; }
        public int int_cnt { get; set; }
    }
    /// <summary>员工红包（pr_wxsf_employee_redpag）</summary>
    public class EmployeeRedPackage
    {
        /// <summary>
        /// Returned by GetEmployeeRedPackage. RedPagageCntUpdate takes only redpagno, and
        /// EmpRedPagageUpdate records a result and a reason against redpagno together with an order
        /// number.
        /// </summary>
        public string redpagno { get; set; }
        public string empno { get; set; }
        public string openid { get; set; }
        public string appid { get; set; }
        public decimal amount { get; set; }
        public string wishing { get; set; }
        public int int_cnt { get; set; }
    }
    /// <summary>存酒（pr_wct_m_drink_query）</summary>
    public class m_drink
    {
        /// <summary>
        /// num_num is a decimal quantity, while dt_limit and dt_operdate are dates held as strings.
        /// </summary>
        public int int_id { get; set; }
        public string memberno { get; set; }
        public string ch_dishno { get; set; }
        public string vch_dishname { get; set; }
        public decimal num_num { get; set; }
        public string dt_limit { get; set; }
        public string dt_operdate { get; set; }
        public string vch_parameter { get; set; }
        public string vch_value { get; set; }
        public string vch_explain { get; set; }
    }
    /// <summary>抵扣券（pr_wct_m_get_ticket）</summary>
    public class Ticket
    {
        /// <summary>
        /// Dates and times are split across dt_begin/dt_end and begin_time/end_time, all strings.
        /// TicketAll inherits every property and adds none, so a change here changes both classes.
        /// </summary>
        public int int_id { get; set; }
        public string ticketno { get; set; }
        public string memberno { get; set; }
        public string vch_tickettype { get; set; }
        public string vch_ticketname { get; set; }
        public decimal ticket_amt { get; set; }
        public decimal num_amt { get; set; }
        public string dt_begin { get; set; }
        public string dt_end { get; set; }
        public string begin_time { get; set; }
        public string end_time { get; set; }
        public string ch_state { get; set; }
        public string origin { get; set; }
        public decimal num_buyprice { get; set; }
        public string branchno { get; set; }
        public string ls_mess { get; set; }
        public string payno { get; set; }
        public string canuse { get; set; }
    }
    /// <summary>全部券（pr_wct_m_get_ticket_all），列同 Ticket</summary>
    public class TicketAll : Ticket
    {
    }
    /// <summary>菜品券定义（pr_wct_get_dishfav_info）</summary>
    public class FavTicketDefine
    {
        public string ch_dishfavno { get; set; }
        public string vch_dishfavname { get; set; }
        public string dishno { get; set; }
        public string vch_spec { get; set; }
        public string fav_type { get; set; }
        public decimal num_price { get; set; }
        public int int_days { get; set; }
    }
    /// <summary>消费会员信息（pr_wxsf_member_Consumption_etc）</summary>
    public class ConsumptionMemberInfo
    {
        public string memberno { get; set; }
        public string vip_name { get; set; }
        public string mobile { get; set; }
        public string dt_operdate { get; set; }
        public decimal num_consume { get; set; }
        public decimal num_commission { get; set; }
    }
    /// <summary>会员类型积分变化（pr_m_get_point_change）</summary>
    public class t_m_type_point_change
    {
        public int int_id { get; set; }
        public string ch_typeno { get; set; }
        public decimal num_point { get; set; }
        public decimal num_amt { get; set; }
        public string vch_memo { get; set; }
        public decimal member_point { get; set; }
    }
    /// <summary>券类型设置（pr_wct_get_tickettype_info）</summary>
    public class TicketTypeSetting
    {
        public string vch_tickettype { get; set; }
        public string vch_typename { get; set; }
        public string ch_canshare { get; set; }
    }
    /// <summary>充值赠送（pr_wxsf_member_deposit_present）</summary>
    public class MemberDepositPresent
    {
        public string ch_depositno { get; set; }
        public string vch_name { get; set; }
        public decimal num_deposit { get; set; }
        public decimal num_present { get; set; }
        /// <summary>
        /// Declared decimal despite its int_ prefix.
        /// </summary>
        public decimal int_ticket_num { get; set; }
        public string dt_end { get; set; }
    }
    /// <summary>PLUS会员类型（pr_wct_m_get_plus_types）</summary>
    public class MPlusType
    {
        public string plus_id { get; set; }
        public string plus_name { get; set; }
        public decimal num_price { get; set; }
        public int int_days { get; set; }
        public string plus_fav_type { get; set; }
        public string plus_projectno { get; set; }
        public int int_discount { get; set; }
    }
    /// <summary>充值 / 消费记录（pr_wct_get_member_depositlist）</summary>
    public class DepositPay
    {
        public int int_flowid { get; set; }
        public string memberno { get; set; }
        public decimal amount { get; set; }
        public decimal realamount { get; set; }
        public decimal present { get; set; }
        public decimal balance { get; set; }
        public string payno { get; set; }
        public string branchno { get; set; }
        public string paymode { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// A string, unlike the DateTime? that SendCashRecord.paydate uses.
        /// </summary>
        public string operdate { get; set; }
    }
    /// <summary>积分记录（pr_wct_get_member_pointlist）</summary>
    public class Point
    {
        public int int_flowid { get; set; }
        public string memberno { get; set; }
        public string type { get; set; }
        public decimal point { get; set; }
        public decimal point_after { get; set; }
        public decimal amount { get; set; }
        public string payno { get; set; }
        public string branchno { get; set; }
        public string memo { get; set; }
        public string operdate { get; set; }
    }
    /// <summary>提现记录（pr_wct_get_sendcash_trades）</summary>
    public class CashTrade
    {
        /// <summary>
        /// Holds the same trade fields as SendCashRecord, but paydate and operdate are strings
        /// here, and it has no appid, openid or member fields.
        /// </summary>
        public string tradeid { get; set; }
        public decimal amount { get; set; }
        public string state { get; set; }
        public string errmsg { get; set; }
        public string payno { get; set; }
        public string paydate { get; set; }
        public string operdate { get; set; }
    }
    /// <summary>排号查询（pr_wct_queue_query）</summary>
    public class PaiHaoQuery
    {
        /// <summary>
        /// Shares its name with the IShopConfigService.PaiHaoQuery method, which returns APIResult
        /// rather than this class. int_person1 and int_person2 are ints, while sum_person is a
        /// decimal.
        /// </summary>
        public string typeno { get; set; }
        public string typename { get; set; }
        public int int_person1 { get; set; }
        public int int_person2 { get; set; }
        public string is_send { get; set; }
        public int int_numerber_max { get; set; }
        public int int_numerber_call { get; set; }
        public int sum_queue { get; set; }
        public decimal sum_person { get; set; }
        public int sum_table { get; set; }
    }
}

namespace JalviNo.Dinner.SocketMiddleware.Common
{
    /// <summary>中间件公用类型的命名空间</summary>
    internal static class NamespaceHolder { }
}
