namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// Holds the settings and current totals for one queue type; the sum_ fields are totals for
    /// that type.
    /// </summary>
    public class QuequeModel
    {
        /// <summary>
        /// 类型编号
        /// </summary>
        public string typeno { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string typename { get; set; }

        /// <summary>
        /// 小桌码数
        /// </summary>
        public int int_person1 { get; set; }

        /// <summary>
        /// 大桌码数
        /// </summary>
        public int int_person2 { get; set; }

        /// <summary>
        /// 最大号数
        /// </summary>
        public string int_numerber_max { get; set; }

        /// <summary>
        /// 呼叫提示语
        /// </summary>
        public string int_numerber_call { get; set; }

        /// <summary>
        /// 系统检查是否可以发送的标志
        /// </summary>
        public string is_send { get; set; }

        /// <summary>
        /// 队列数量
        /// </summary>
        public int sum_queue { get; set; }

        /// <summary>
        /// 总人数
        /// </summary>
        public int sum_person { get; set; }

        /// <summary>
        /// 总桌数
        /// </summary>
        public int sum_table { get; set; }
    }
}
