namespace QuariRel
{
    /// <summary>
    /// 2016微信支付简化版
    /// </summary>
    public class WxPayInfo
    {
        public string appid { get; set; }
        public string sub_appid { get; set; }
        public string mch_id { get; set; }
        public string sub_mch_id { get; set; }
        public string device_info { get; set; }
        public string nonce_str { get; set; }
        public string sign { get; set; }
        public string body { get; set; }
        public string detail { get; set; }
        public string attach { get; set; }
        public string out_trade_no { get; set; }
        /// <summary>
        /// A total_fee of 0 is rejected at startup before any request.
        /// </summary>
        public int total_fee { get; set; }
        public string fee_type { get; set; }
        public string spbill_create_ip { get; set; }
        public string time_start { get; set; }
        public string time_expire { get; set; }
        public string goods_tag { get; set; }
        public string auth_code { get; set; }
        public string key { get; set; }
        public string out_refund_no { get; set; }
        public int refund_fee { get; set; }

        public string app_name { get; set; }
        public string softdog_id { get; set; }
        public string version { get; set; }
        public string request_data { get; set; }

        public string notify_url { get; set; }

        /// <summary>
        /// 自营或加盟
        /// </summary>
        public string sell_way { get; set; }

        public string branch_no { get; set; }

        public string wxpay_serverip { get; set; }

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string cus_name { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// Every member is a string or an int, so fields on the copy can be reassigned without
        /// touching the original.
        /// </summary>
        public WxPayInfo ShallowCopy()
        {
            return (WxPayInfo)MemberwiseClone();
        }
    }
}
