using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 扫码点单实体类
    /// </summary>
    public class ScanCodeOrderMasterModel
    {
        /// <summary>
        /// 使用的唯一ID
        /// </summary>
        public string UID { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string operId { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branchno { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonIgnore]
        public string card_id { get; set; }
        /// <summary>
        /// 会员卡余额
        /// </summary>
        [JsonIgnore]
        public decimal? card_remain { get; set; }
        /// <summary>
        /// 会员卡剩余积分
        /// </summary>
        public decimal? num_point_remain { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        [JsonIgnore]
        public string deliverdate { get; set; }
        /// <summary>
        /// 订单信息    格式：菜品名称*数量，菜品名称*数量
        /// </summary>
        [JsonIgnore]
        public string dishinfo { get; set; }
        /// <summary>
        /// 最后下载时间
        /// </summary>
        [JsonIgnore]
        public string isdownload { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 微信openid
        /// </summary>
        public string openid { get; set; }
        /// <summary>
        /// 用户手机号
        /// </summary>
        public string phoneno { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public DateTime? operdate { get; set; }
        /// <summary>
        /// 点单的菜品名字集合
        /// </summary>
        [JsonIgnore]
        public string orderdish_name_list { get; set; }
        /// <summary>
        /// 点单的菜品openid集合
        /// </summary>
        [JsonIgnore]
        public string orderdish_openid_list { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        public string orderno { get; set; }
        /// <summary>
        /// 支付标识
        /// </summary>
        public string payflag { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonIgnore]
        public string paymode { get; set; }
        /// <summary>
        /// 人数
        /// </summary>
        public int? personnum { get; set; }
        /// <summary>
        /// 门店代号
        /// </summary>
        public string shopid { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string state { get; set; }
        /// <summary>
        /// 桌号
        /// </summary>
        public string tableno { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        [JsonIgnore]
        public string tableorderno { get; set; }
        /// <summary>
        /// 总计金额
        /// </summary>
        public decimal? total_cost { get; set; }
        /// <summary>
        /// 上传标志
        /// </summary>
        [JsonIgnore]
        public string upflag { get; set; }
        /// <summary>
        /// 侍应员编号
        /// </summary>
        [JsonIgnore]
        public string waiterno { get; set; }
        /// <summary>
        /// 微信支付单号
        /// </summary>
        [JsonIgnore]
        public string wxpayno { get; set; }
        /// <summary>
        /// 扫码点餐详细
        /// </summary>
        public List<ScanCodeOrderDetailModel> Details { get; set; }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string billno { get; set; }
        /// <summary>
        /// 是否已付
        /// </summary>
        public bool paid { get; set; }
        /// <summary>
        /// 微信支付单号
        /// </summary>
        public string outtradeno { get; set; }
        /// <summary>
        /// 操作员编码
        /// </summary>
        public string empno { get; set; }

        /// <summary>
        /// Delivery fields that mirror the ones on ReturnPayOrder, so an order can carry its
        /// address both ways.
        /// </summary>
        public int address_id { get; set; }
        public string dt_deliver { get; set; }
        public OrderAddRess orderAddRess { get; set; }
    }
    /// <summary>
    /// 扫码点单详细
    /// </summary>
    public class ScanCodeOrderDetailModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string billno { get; set; }
        /// <summary>
        /// 加价合计
        /// </summary>
        public decimal? add_suit { get; set; }
        /// <summary>
        /// 门店代号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 套餐标志    启用买赠 A -- 代表整单套餐   B--代表群体套餐（真正的套餐)  1--配菜
        /// </summary>
        public string suitflag { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规则    套餐名字/买赠类别名字
        /// </summary>
        public string item_spec { get; set; }
        /// <summary>
        /// 菜品单位
        /// </summary>
        public string item_unit { get; set; }
        /// <summary>
        /// 菜品主键
        /// </summary>
        public string itemid { get; set; }
        /// <summary>
        /// 菜品编码
        /// </summary>
        public string itemno { get; set; }
        /// <summary>
        /// 微信openid
        /// </summary>
        [JsonIgnore]
        public string openid { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public DateTime? operdate { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        public string orderno { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal? ordernum { get; set; }
        /// <summary>
        /// 实际价格
        /// </summary>
        public decimal? saleprice { get; set; }
        /// <summary>
        /// 原售价
        /// </summary>
        public decimal? saleprice_org { get; set; }
        /// <summary>
        /// 门店代号
        /// </summary>
        public string shopid { get; set; }
        /// <summary>
        /// 厨房备注
        /// </summary>
        public string special { get; set; }
        /// <summary>
        /// 所属套餐
        /// </summary>
        public string suitno { get; set; }
        /// <summary>
        /// 菜品类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string vch_dish_memo { get; set; }
        /// <summary>
        /// 人数
        /// </summary>
        [JsonIgnore]
        public int person { get; set; }
        /// <summary>
        /// 菜品标签
        /// </summary>
        [JsonIgnore]
        public string billmemo { get; set; }
        /// <summary>
        /// 扫码点餐返回信息框内容
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// HALF菜品是否为半份菜，1代表是，0代表不是(要是在点菜界面选择半份标志，应把这个配置传递回来还原配置)
        /// </summary>
        public string half { get; set; }
        /// <summary>
        /// 做法
        /// </summary>
        public string behaviors { get; set; }
        /// <summary>
        /// 餐盒餐券用情况
        /// </summary>
        public string issuccess { get; set; }
        /// <summary>
        /// 加价金额
        /// </summary>
        public decimal? mprice { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public int int_discount { get; set; }
        /// <summary>
        /// These members have no summaries. Unlike several members above, they carry no JsonIgnore,
        /// so all of them are serialized.
        /// </summary>
        public string ch_type { get; set; }
        public decimal num_amt { get; set; }
        public string hangUp { get; set; }
        public string ordishno { get; set; }
        public string ordishspec { get; set; }
        public string memo { get; set; }
    }
}
