/*
 * Holds payment request fields as plain settable properties, each backed by a private field with a
 * non-null default, so an unset string reads as empty rather than null. PosTongData carries a full
 * transaction, PosTongActiveData only the trace number and the terminal and merchant codes, and
 * WxPayException carries an error message.
 */
using System;
using Newtonsoft.Json;

namespace GarroZo.Command
{
    /// <summary>
    /// Adds only a message constructor to Exception, so callers can catch payment errors apart from
    /// other exceptions.
    /// </summary>
    public class WxPayException : Exception
    {
        public WxPayException(string msg) : base(msg)
        {

        }
    }

    /// <summary>
    /// Each property reads and writes only its own backing field, with no validation or formatting.
    /// </summary>
    public class PosTongData
    {

        public string originalSystemTraceNum { get { return _originalSystemTraceNum; } set { _originalSystemTraceNum = value; } }

        public string payCode { get { return _payCode; } set { _payCode = value; } }

        public string payMode { get { return _payMode; } set { _payMode = value; } }

        //商家操作备注
        public string merchantRemark { get { return _merchantRemark; } set { _merchantRemark = value; } }

        //商家订单全局唯一流水号
        public string merchantOrderId { get { return _merchantOrderId; } set { _merchantOrderId = value; } }

        //交易币种
        public string transactionCurrencyCode { get { return _transactionCurrencyCode; } set { _transactionCurrencyCode = value; } }

        //交易金额
        public long transactionAmount { get { return _transactionAmount; } set { _transactionAmount = value; } }


        //系统跟踪号。同一个终端下，同一个时刻，不能有重复的系统跟踪号。
        public string systemTraceNum { get { return _systemTraceNum; } set { _systemTraceNum = value; } }

        //终端号
        public string terminalCode { get { return _terminalCode; } set { _terminalCode = value; } }

        public string merchantCode { get { return _merchantCode; } set { _merchantCode = value; } }

        private string _payCode = string.Empty;

        /// <summary>
        /// Scan-code mode is the default, so callers set payMode only for other modes.
        /// </summary>
        private string _payMode = "CODE_SCAN";

        private string _merchantRemark = string.Empty;

        private string _merchantOrderId = string.Empty;

        /// <summary>
        /// Currency defaults to the numeric code 156 unless a caller overrides it.
        /// </summary>
        private string _transactionCurrencyCode = "156";

        /// <summary>
        /// Amount starts at zero and is held as an integer; nothing here checks its sign or range.
        /// </summary>
        private long _transactionAmount = 0;

        private string _systemTraceNum = string.Empty;

        private string _terminalCode = string.Empty;

        private string _merchantCode = string.Empty;

        private string _originalSystemTraceNum = string.Empty;

    }




    /// <summary>
    /// Repeats PosTongData's trace number, terminal and merchant fields with the same empty-string
    /// defaults.
    /// </summary>
    public class PosTongActiveData
    {
        //系统跟踪号。同一个终端下，同一个时刻，不能有重复的系统跟踪号。
        public string systemTraceNum { get { return _systemTraceNum; } set { _systemTraceNum = value; } }

        //终端号
        public string terminalCode { get { return _terminalCode; } set { _terminalCode = value; } }

        public string merchantCode { get { return _merchantCode; } set { _merchantCode = value; } }



        private string _systemTraceNum = string.Empty;

        private string _terminalCode = string.Empty;

        private string _merchantCode = string.Empty;

    }
}
