using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// One page of marketing campaigns; total counts all matches, while data holds only the current
    /// page.
    /// </summary>
    public class t_comment_marketing_page
    {
        /// <summary>
        /// 营销总量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 营销详细
        /// </summary>
        public List<t_comment_marketing> data { get; set; }
    }
    /// <summary>
    ///实体（点评营销）
    /// </summary>
    public class t_comment_marketing
    {
        /// <summary>
        /// The primary key, referenced by t_comment_give.marketingid.
        /// </summary>
        public int id { get; set; }
        //名称
        public string name { get; set; }


        //营销状态
        public bool state { get; set; }


        //营销开始时间
        public DateTime starttime { get; set; }


        //营销结束时间
        public DateTime endtime { get; set; }


        //评论字数条件
        public int lengthcondition { get; set; }


        //是否晒图
        public bool imgcondition { get; set; }


        //是否分享
        public bool sharecondition { get; set; }


        //门店编码
        public string shopid { get; set; }


        //创建时间
        public DateTime createtime { get; set; }


        //营销方式
        public int type { get; set; }


        //优惠券
        public string voucherid { get; set; }


        //赠送积分数
        public string point { get; set; }

        /// <summary>
        /// 营销被设置的门店编码集合，用逗号分隔
        /// </summary>
        public string branchnos { get; set; }
        /// <summary>
        /// 当前营销，配置的生效时间-开始
        /// </summary>
        public string BeginTime2 { get; set; }
        /// <summary>
        /// 当前营销，配置的生效时间-结算
        /// </summary>
        public string EndTime2 { get; set; }
        /// <summary>
        /// 0-每天生效配置时间  1-每周生效配置时间  2-区间生效
        /// </summary>
        public int Type2 { get; set; }
        /// <summary>
        /// 每周几
        /// </summary>
        public int Day1 { get; set; }
        /// <summary>
        /// 每月几
        /// </summary>
        public int Day2 { get; set; }
        /// <summary>
        /// 设置营销，当前门店配置的生效日期-开始
        /// </summary>
        public DateTime? BeginDate { get; set; }
        /// <summary>
        /// 当前营销，配置的生效日期-结束
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
