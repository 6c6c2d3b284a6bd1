namespace JalviNo.Dinner.SocketMiddleware.Model
{
    /// <summary>
    /// 菜品优惠券（字段为 pr_wct_m_get_dishfav_ticket 等过程返回的列）
    /// </summary>
    public class DishFavTicket
    {
        public int int_id { get; set; }
        public string memberno { get; set; }
        public string ch_dishfavno { get; set; }
        public string vch_dishfavname { get; set; }
        public string dishno { get; set; }
        public string vch_spec { get; set; }
        public string fav_type { get; set; }
        public decimal num_price { get; set; }
        public string dt_begin { get; set; }
        public string dt_end { get; set; }
        public string begin_time { get; set; }
        public string end_time { get; set; }
        public string ch_state { get; set; }
        public decimal num_buyprice { get; set; }
        public string branchno { get; set; }
        public string payno { get; set; }
        public string canuse { get; set; }
    }
}
