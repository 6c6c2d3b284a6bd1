/*
 * Groups the refund request fields under an outer RefundPos class; the nested type holds the trade
 * number, refund amount, request number, reason, and store and terminal ids as string properties.
 */
namespace PayServer.Alipay20.Class
{
    public class RefundPos
    {
        /// <summary>
        /// Unlike the model classes elsewhere, its backing fields have no initializer, so every
        /// property is null until assigned.
        /// </summary>
        public class Biz_content_trade_Refund
        {
            /// <summary>
            /// trade_no             交易号                       编辑
            /// refund_amount        退款金额                     编辑
            /// out_request_no       退款批次号                   编辑
            /// refund_reason        退款原因                     编辑
            /// store_id             商户门店编号        string    编辑
            /// terminal_id          商户机具终端编号    string    编辑
            /// alipay_store_id      支付宝店铺编号      string    编辑
            /// </summary>
            private string trade_no_;
            public string trade_no { get { return trade_no_; } set { trade_no_ = value; } }
            private string refund_amount_;
            /// <summary>
            /// The amount is a string, so its format is left to the caller.
            /// </summary>
            public string refund_amount { get { return refund_amount_; } set { refund_amount_ = value; } }
            private string out_request_no_;
            public string out_request_no { get { return out_request_no_; } set { out_request_no_ = value; } }
            private string refund_reason_;
            public string refund_reason { get { return refund_reason_; } set { refund_reason_ = value; } }
            private string store_id_;
            public string store_id { get { return store_id_; } set { store_id_ = value; } }
            private string alipay_store_id_;
            public string alipay_store_id { get { return alipay_store_id_; } set { alipay_store_id_ = value; } }
            private string terminal_id_;
            /// <summary>
            /// Listed before alipay_store_id in the comment above but declared last here;
            /// declaration order does not affect access by name.
            /// </summary>
            public string terminal_id { get { return terminal_id_; } set { terminal_id_ = value; } }
        }
    }
}
