using System;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// t_comment_give实体 （点评赠送表）
    /// </summary>
    public class t_comment_give
    {
        /// <summary>
        /// 点评赠送表主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 评论表主键
        /// </summary>
        public int commentid { get; set; }
        /// <summary>
        /// 赠送形式 0积分 1优惠券
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 赠送积分数
        /// </summary>
        public int point { get; set; }
        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string voucherid { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string vouchername { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime createtime { get; set; }
        /// <summary>
        /// 点评营销表主键
        /// </summary>
        public int marketingid { get; set; }
        /// <summary>
        /// 5种评论赠送形式 
        /// </summary>
        public int givetype { get; set; }
        /// <summary>
        /// 门店集合，以逗号分割
        /// </summary>
        public string branchnos { get; set; }
    }
}
