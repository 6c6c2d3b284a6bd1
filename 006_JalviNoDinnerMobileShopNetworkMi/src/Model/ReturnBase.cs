using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 支付订单实体类
    /// </summary>
    public class ReturnPayOrder
    {
        /// <summary>
        /// The constructor creates an empty Details list so that lines can be added without a null
        /// check; the other lists stay null until assigned.
        /// </summary>
        public ReturnPayOrder()
        {
            Details = new List<ReturnOrderDetailInfo>();
        }
        /// <summary>
        /// Typed as object, so the member payload is serialized in whatever shape is assigned.
        /// </summary>
        public object MemberInfo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderno { get; set; }
        /// <summary>
        /// 人数
        /// </summary>
        public int personnum { get; set; }
        /// <summary>
        /// 门店id
        /// </summary>
        public string shopid { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branchno { get; set; }
        /// <summary>
        /// 微信openid
        /// </summary>
        public string openid { get; set; }
        /// <summary>
        /// 微信子openid
        /// </summary>
        public string wx_sub_openid { get; set; }
        /// <summary>
        /// 优惠促销金额
        /// </summary>
        public decimal total_cost { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime operdate { get; set; }
        /// <summary>
        /// 桌号
        /// </summary>
        public string tableno { get; set; }
        /// <summary>
        /// 支付标志 1未支付/2表示已支付
        /// </summary>
        public string payflag { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string paymode { get; set; }
        /// <summary>
        /// 会员卡号/电话/微信编号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal card_remain { get; set; }
        /// <summary>
        /// 小票余额
        /// </summary>
        public decimal card_realremain { get; set; }
        /// <summary>
        /// 微信支付单号
        /// </summary>
        public string on_linepayno { get; set; }
        /// <summary>
        /// 前台单号
        /// </summary>
        public string billno { get; set; }
        /// <summary>
        /// POP微商城付款唯一标识，由9位时间格式 + 3位微秒数 + 8位随机数组成
        /// </summary>
        public string payno { get; set; }
        /// <summary>
        /// 剩余积分
        /// </summary>
        public decimal num_point_remain { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public List<ReturnOrderDetailInfo> Details { get; set; }
        /// <summary>
        /// 优惠卷号
        /// </summary>
        public string ticketno { get; set; }
        /// <summary>
        /// 优惠卷面值
        /// </summary>
        public decimal ticketamt { get; set; }
        /// <summary>
        /// Delivery fields: address_id refers to a saved address, and orderAddRess carries the full
        /// address. Both also appear on ScanCodeOrderMasterModel.
        /// </summary>
        public int address_id { get; set; }
        public string dt_deliver { get; set; }
        public OrderAddRess orderAddRess { get; set; }
        /// <summary>
        /// Has no summary; it is paired with the identically named field in PayInfo.
        /// </summary>
        public decimal mlje { get; set; }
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
        /// 优惠促销时领的积分
        /// </summary>
        public decimal intducpoint { get; set; }
        /// <summary>
        /// 除会员卡支付以为的其他支付方法
        /// </summary>
        public List<OtherPayMode> otherPayInfo { get; set; }
    }

    /// <summary>
    /// 除会员卡支付以为的其他支付方法
    /// </summary>
    public class OtherPayMode
    {
        /// <summary>
        /// One non-card payment line, with the mode code, display name, amount and memo.
        /// </summary>
        public string payModeNo { get; set; }
        public string payModeName { get; set; }
        public decimal payCostAmount { get; set; }
        public string payMemo { get; set; }
    }

    /// <summary>
    /// 返回的订单明细信息
    /// </summary>
    public class ReturnOrderDetailInfo
    {
        /// <summary>
        /// 点餐成功与否（招待菜也作为一条记录返回，反马赛时创建的菜作为一条记录返回）
        /// </summary>
        public string issuccess { get; set; }
        /// <summary>
        /// 成功或失败的详细信息：。反马赛点餐判断做法库存后，才判断菜品库存，返回菜品库存，便于反馈给消费者，“此菜口味&停用中，估清中...”
        /// </summary>
        public string ret_message { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        public string ch_billno { get; set; }
        /// <summary>
        /// 桌号
        /// </summary>
        public string ch_tableno { get; set; }
        /// <summary>
        /// 菜品编号
        /// </summary>
        public string ch_dishno { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string ch_dishname { get; set; }
        /// <summary>
        /// 菜品规格编号
        /// </summary>
        public string ch_seriesno { get; set; }
        /// <summary>
        /// 菜品规格名称
        /// </summary>
        public string vch_seriesname { get; set; }
        /// <summary>
        /// 规格名字
        /// </summary>
        public string vch_spec { get; set; }
        /// <summary>
        /// 菜类编号
        /// </summary>
        public string ch_typeno { get; set; }
        /// <summary>
        /// 菜类名称
        /// </summary>
        public string vch_typename { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal num_num { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal num_price { get; set; }
        /// <summary>
        /// 当前菜做法是否加价
        /// </summary>
        public decimal num_price_add { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal int_discount { get; set; }
        /// <summary>
        /// 现价
        /// </summary>
        public decimal num_amt { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal num_amt_org { get; set; }
        /// <summary>
        /// 做法或描述
        /// </summary>
        public string dishmemo { get; set; }
        /// <summary>
        /// 人数
        /// </summary>
        public int int_person { get; set; }
        /// <summary>
        /// 菜注备注信息
        /// </summary>
        public string vch_billmemo { get; set; }
        /// <summary>
        /// 赠菜类型
        /// </summary>
        public string ch_type { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public string kd_date { get; set; }
        /// <summary>
        /// Has no summary; the amount is kept separately from num_amt and num_amt_org.
        /// </summary>
        public decimal present_amt { get; set; }
        /// <summary>
        /// 菜肴的id
        /// </summary>
        public int int_id { get; set; }
        /// <summary>
        /// 菜肴前台手机页面列表业务编码
        /// </summary>
        public int int_flowid_tmp { get; set; }
        /// <summary>
        /// 厨房备注
        /// </summary>
        public string ch_consult { get; set; }
        /// <summary>
        /// 独立优惠促销菜者优惠方案编码
        /// </summary>
        public string disfav { get; set; }
        /// <summary>
        /// These ticket fields apply per line: whether a dish ticket can be used, and which one.
        /// </summary>
        public bool iscanusedishticket { get; set; }
        public DishFavTicket dishfavticket { get; set; }
        public string payno { get; set; }
        /// <summary>
        /// Marks a line as a required dish.
        /// </summary>
        public bool dish_must { get; set; }
        /// <summary>
        /// 计算模式菜肴是否可 0-否 1-是 2-免费券 3-抵扣券 4-团购券
        /// </summary>
        public string ticket_amt { get; set; }
    }

    /// <summary>
    /// The delivery address for a scan-code order. Id and Type map to the id and order_type table
    /// columns.
    /// </summary>
    public class OrderAddRess
    {
        //对应表中id,用来维护添加计算模式扫码点餐送餐订单地址
        public int Id { get; set; }
        /// <summary>
        /// An int flag, not a bool.
        /// </summary>
        public int IsDefault { get; set; }

        //对应表中order_type,用来维护添加计算模式扫码点餐送餐订单地址
        public int Type { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string AddRess { get; set; }
        public string JalviNoId { get; set; }
        public string deliveryTime { get; set; }
        public string addressNumbers { get; set; }
        public string addressLocation { get; set; }
    }
}
