namespace JalviNo.Dinner.SocketMiddleware.Model
{
    /// <summary>
    /// 会员信息（money / vch_realamount 为加密的余额，amount / realamount 为解密后的余额）
    /// </summary>
    public class MemberInfo
    {
        public string IsTempMember { get; set; }
        public string PCode { get; set; }
        public string bth_flag { get; set; }
        public string ch_area_flag { get; set; }
        public string ch_attribute { get; set; }
        public string ch_calc_type { get; set; }
        public string ch_favourable { get; set; }
        public string ch_int_calc { get; set; }
        public string ch_projectno { get; set; }
        public string ch_spec_calc { get; set; }
        public string dt_birthday { get; set; }
        public string int_calc { get; set; }
        public string int_calc_time { get; set; }
        public string memberCard { get; set; }
        public string memberNo { get; set; }
        public string money { get; set; }
        public string mprice_type { get; set; }
        public string mwmprice_type { get; set; }
        public string num_amount { get; set; }
        public string plus_fav_type { get; set; }
        public string plus_fav_type2 { get; set; }
        public string plus_id { get; set; }
        public string plus_projectno { get; set; }
        public string plus_projectno2 { get; set; }
        public string plus_projectno3 { get; set; }
        public string plus_state { get; set; }
        public string pointRule { get; set; }
        public string typeno { get; set; }
        public string vch_realamount { get; set; }
        public string vip_name { get; set; }
        public string vch_openid { get; set; }
        public string isgzmember { get; set; }
        public decimal vip_discount { get; set; }
        public decimal amount { get; set; }
        public decimal realamount { get; set; }
        public decimal point { get; set; }
    }
}
