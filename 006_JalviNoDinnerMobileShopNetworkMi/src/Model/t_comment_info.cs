/*
 * t_comment_info extends t_comment with the branch's name, address, score and image.
 * t_comment_count pairs an sxid with a count. AnalysisParam holds a shop id, a date range, and
 * start/end bounds for amount, score and count.
 */
using System;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 评论详情
    /// </summary>
    public class t_comment_info : t_comment
    {
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branch_name { get; set; }

        /// <summary>
        /// 门店地址
        /// </summary>
        public string branch_address { get; set; }

        /// <summary>
        /// 门店评分
        /// </summary>
        public decimal branch_score { get; set; }

        /// <summary>
        /// 门店头像
        /// </summary>
        public string branch_imgsrc { get; set; }
        public string commentcustomtext3 { get; set; }
    }

    /// <summary>
    /// 消费评论统计
    /// </summary>
    public class t_comment_count
    {
        /// <summary>
        /// 手机
        /// </summary>
        public string sxid { get; set; }

        /// <summary>
        /// 消费次数
        /// </summary>
        public int count { get; set; }
    }

    public class AnalysisParam
    {
        public string shopid { get; set; }
        public DateTime sdate { get; set; }
        public DateTime edate { get; set; }
        /// <summary>
        /// The amount, score and count bounds are strings, not numbers, so whoever reads them must
        /// do any parsing or range check.
        /// </summary>
        public string startamt { get; set; }
        public string endamt { get; set; }
        public string startscore { get; set; }
        public string endscore { get; set; }
        public string startcount { get; set; }
        public string endcount { get; set; }
    }
}
