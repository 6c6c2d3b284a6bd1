/*
 * Plain data classes for an Alipay trade query response. AliQueryResponse pairs the sign string
 * with an Alipay_trade_query_response, which holds return codes, identifiers, status, amounts and
 * an array of Fund_bill_list entries. Every member is a get/set property over a private field with
 * no checks. The snake_case property names let a name-matching JSON deserializer fill the classes
 * without mapping attributes.
 */
namespace PayServer.Alipay20.Class
{
    /// <summary>
    /// Has no members of its own; it only groups the nested response classes.
    /// </summary>
    public class QueryResponse
    {
        public class AliQueryResponse
        {
            //返回的参数签名
            private string _sign;
            /// <summary>
            /// The signature sits beside the response object, not inside it.
            /// </summary>
            public string sign
            {
                get { return this._sign; }
                set { this._sign = value; }
            }

            //查询响应结果
            private Alipay_trade_query_response _alipay_trade_query_response;
            public Alipay_trade_query_response alipay_trade_query_response
            {
                get { return this._alipay_trade_query_response; }
                set { this._alipay_trade_query_response = value; }
            }
        }
        public class Alipay_trade_query_response
        {
            //网关返回码
            private string _code;
            /// <summary>
            /// code and msg describe the gateway result; sub_code and sub_msg carry the business
            /// result, and any of them stays null when not set.
            /// </summary>
            public string code
            {
                get { return this._code; }
                set { this._code = value; }
            }

            //网关返回码描述
            private string _msg;
            public string msg
            {
                get { return this._msg; }
                set { this._msg = value; }
            }

            //业务返回码
            private string _sub_code;
            public string sub_code
            {
                get { return this._sub_code; }
                set { this._sub_code = value; }
            }
            //业务返回码描述
            private string _sub_msg;
            public string sub_msg
            {
                get { return this._sub_msg; }
                set { this._sub_msg = value; }
            }

            //支付宝交易号
            private string _trade_no;
            /// <summary>
            /// trade_no is the Alipay trade number, while out_trade_no is the merchant's own order
            /// number; a query can be matched by either.
            /// </summary>
            public string trade_no
            {
                get { return this._trade_no; }
                set { this._trade_no = value; }
            }

            //商户订单号
            private string _out_trade_no;
            public string out_trade_no
            {
                get { return this._out_trade_no; }
                set { this._out_trade_no = value; }
            }
            //商户支付宝UID
            private string _open_id;
            public string open_id
            {
                get { return this._open_id; }
                set { this._open_id = value; }
            }
            //买家支付宝账号
            private string _buyer_logon_id;
            public string buyer_logon_id
            {
                get { return this._buyer_logon_id; }
                set { this._buyer_logon_id = value; }
            }
            //交易状态
            private string _trade_status;
            /// <summary>
            /// Kept as raw text with no enum, so status checks are string comparisons.
            /// </summary>
            public string trade_status
            {
                get { return this._trade_status; }
                set { this._trade_status = value; }
            }
            //交易总金额
            private decimal _total_amount;
            /// <summary>
            /// Decimal defaults to 0, so an unset total cannot be told apart from a real zero.
            /// </summary>
            public decimal total_amount
            {
                get { return this._total_amount; }
                set { this._total_amount = value; }
            }

            private decimal _receipt_amount;
            /// <summary>
            /// Same decimal type as total_amount; unset reads as 0.
            /// </summary>
            public decimal receipt_amount
            {
                get { return this._receipt_amount; }
                set { this._receipt_amount = value;}
            }
            //本次交易支付时间
            private string _send_pay_date;
            /// <summary>
            /// Held as an unparsed string; any date arithmetic needs parsing first.
            /// </summary>
            public string send_pay_date
            {
                get { return this._send_pay_date; }
                set { this._send_pay_date = value; }
            }
            //终端设备编号
            private string _terminal_id;
            public string terminal_id
            {
                get { return this._terminal_id; }
                set { this._terminal_id = value; }
            }
            //请求交易支付中的门店编号
            private string _alipay_store_id;
            public string alipay_store_id
            {
                get { return _alipay_store_id; }
                set { this._alipay_store_id = value; }
            }
            //发起交易的商户门店编号
            private string _store_id;
            public string store_id
            {
                get { return _store_id; }
                set { this._store_id = value; }
            }
            //交易支付使用的资金渠道
            private Fund_bill_list[] _fund_bill_list;
            /// <summary>
            /// Stays null when the response carries no fund channels, so check before iterating.
            /// </summary>
            public Fund_bill_list[] fund_bill_list
            {
                get { return this._fund_bill_list; }
                set { this._fund_bill_list = value; }
            }

        }

        //交易支付使用的资金渠道
        public class Fund_bill_list
        {
            //使用资金[渠道 fund_channel]
            private string _fund_channel;
            public string fund_channel
            {
                get { return this._fund_channel; }
                set { this._fund_channel = value; }
            }

            //交易金额
            private string _amount;
            /// <summary>
            /// Unlike the decimal totals above, this amount is a string and must be parsed to be
            /// summed.
            /// </summary>
            public string amount
            {
                get { return this._amount; }
                set { this._amount = value; }
            }


        }

    }
}
