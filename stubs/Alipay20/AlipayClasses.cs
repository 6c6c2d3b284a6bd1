// Stand-in for the Alipay SDK request/response classes that AlipayAPI uses (the SDK is not
// served); property names are the gateway's JSON keys. Completes 007_GarroZo/src/PayServer.
using System.Collections.Generic;

namespace PayServer.Alipay20.Class
{
    public class PayPost
    {
        public class Biz_content_trade_pay
        {
            public string out_trade_no { get; set; }
            public string scene { get; set; }
            public string auth_code { get; set; }
            public string total_amount { get; set; }
            public string undiscountable_amount { get; set; }
            public string subject { get; set; }
            public List<GoodsDetail> goods_detail { get; set; }
            public Extend_params extend_params { get; set; }
        }

        public class GoodsDetail
        {
            public string goods_id { get; set; }
            public string goods_name { get; set; }
            public string quantity { get; set; }
            public string price { get; set; }
        }

        public class Extend_params
        {
            public string sys_service_provider_id { get; set; }
        }
    }

    public class PayResponse
    {
        public class AliPayResponse
        {
            public Alipay_trade_pay_response alipay_trade_pay_response { get; set; }
            public string sign { get; set; }
        }

        public class Alipay_trade_pay_response
        {
            public string code { get; set; }
            public string msg { get; set; }
            public string sub_code { get; set; }
            public string sub_msg { get; set; }
            public string buyer_logon_id { get; set; }
            public string out_trade_no { get; set; }
            public string gmt_payment { get; set; }
            public string trade_no { get; set; }
        }
    }

    public class QueryPost
    {
        public class Biz_content_query
        {
            public string out_trade_no { get; set; }
        }
    }

    public class RefundResponse
    {
        public class AliRefundResponse
        {
            public alipay_trade_refund_response alipay_trade_refund_response { get; set; }
            public string sign { get; set; }
        }

        /// <summary>
        /// The Alipay gateway's refund reply also carries fields such as out_trade_no, refund_fee
        /// and fund_change; this stub class has no properties for them.
        /// </summary>
        public class alipay_trade_refund_response
        {
            public string code { get; set; }
            public string msg { get; set; }
            public string buyer_logon_id { get; set; }
            public string trade_no { get; set; }
        }
    }
}
