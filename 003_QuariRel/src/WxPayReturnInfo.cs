/*
 * Holds one relay reply as plain settable properties whose names keep the reply's snake_case field
 * names.
 */
namespace QuariRel
{
    /// <summary>
    /// Reply of the payment relay, parsed from its JSON.
    /// </summary>
    public class WxPayReturnInfo
    {
        public string return_code { get; set; }
        public string return_msg { get; set; }
        public string result_code { get; set; }
        public string err_code { get; set; }
        public string err_code_des { get; set; }
        public string transaction_id { get; set; }
        public string trade_state { get; set; }
        public string code_url { get; set; }
        public string refund_id { get; set; }
        public string recall { get; set; }
        /// <summary>
        /// This is the only numeric member; every other reply field is kept as a string.
        /// </summary>
        public int refund_count { get; set; }
        public string org_xml_wx { get; set; }
    }
}
