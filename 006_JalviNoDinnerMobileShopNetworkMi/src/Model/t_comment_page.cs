using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 评论页
    /// </summary>
    public class t_comment_page
    {
        /// <summary>
        /// 评论总数
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 当前评论
        /// </summary>
        public List<t_comment> data { get; set; }
    }
    /// <summary>
    ///实体（点评）
    /// </summary>
    public class t_comment
    {

        //id
        public int id { get; set; }


        //门店编码
        public string shopid { get; set; }


        //分店
        public string branchno { get; set; }


        //订单号
        public string orderno { get; set; }


        //业务会员卡号
        public string sxid { get; set; }


        //微信openid
        public string openid { get; set; }


        //手机
        public string phone { get; set; }


        //会员卡
        public string memberno { get; set; }


        //用户昵称
        public string name { get; set; }


        //用户头像
        public string headpic { get; set; }

        /// <summary>
        /// 环境
        /// </summary>
        public int score1 { get; set; }

        /// <summary>
        /// 口味
        /// </summary>
        public int score2 { get; set; }

        /// <summary>
        /// 服务
        /// </summary>
        public int score3 { get; set; }

        /// <summary>
        /// 卫生
        /// </summary>
        public int score4 { get; set; }

        /// <summary>
        /// 平均分
        /// </summary>
        public decimal avgscore { get; set; }

        /// <summary>
        ///评论内容
        /// </summary>
        public string content { get; set; }

        /// <summary>
        /// 是否审核
        /// </summary>
        public bool isaudit { get; set; }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool ishide { get; set; }

        //评论时间
        public DateTime createtime { get; set; }


        //回复内容
        public string reply { get; set; }


        //回复时间
        public DateTime? replytime { get; set; }


        //图片url
        public string imgurls { get; set; }


        //是否分享
        public bool isshare { get; set; }

        /// <summary>
        /// 图片列表
        /// </summary>
        public List<string> imglist { get; set; }
        /// <summary>
        /// 礼品信息
        /// </summary>
        public List<t_comment_give> gifts { get; set; }
        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal amount { get; set; }
        /// <summary>
        /// 消费次数
        /// </summary>
        public int count { get; set; }
    }
}
