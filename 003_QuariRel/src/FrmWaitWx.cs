/*
 * Runs one payment terminal transaction against a relay server reached over HTTP on port 18916,
 * behind a borderless countdown dialog. On load, the trade type starts one of three background
 * workers: a micropay request, a refund request, or a loop that polls order status every five
 * seconds. Their completion handlers run on the UI thread, read the raw reply from fields the
 * workers filled, map the reply codes to a trade or refund status and a message, and close the
 * form. An uncertain payment outcome is saved to a local INI record and handed to the polling
 * loop, which deletes the record once a final state arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Xml;

namespace QuariRel
{
    /// <summary>
    /// 等待交易窗口
    /// </summary>
    public partial class FrmWaitWx : Form
    {
        #region 私有变量
        /// <summary>
        /// 交易状态
        /// </summary>
        private wxpay_trade_state _trade_status = wxpay_trade_state.NOTPAY;
        /// <summary>
        /// 退款状态
        /// </summary>
        private wxpay_refund_status _refund_status = wxpay_refund_status.PROCESSING;
       
        /// <summary>
        /// 发送对象
        /// </summary>
        private WxPayInfo payinfo;

        /// <summary>
        /// Set when the form is created; only this declaration uses it here.
        /// </summary>
        private System.DateTime dtiStart = DateTime.Now;//启动时间

        /// <summary>
        /// QueryRst
        /// </summary>
        public string QueryRst = string.Empty;

        /// <summary>
        /// 倒计时计秒
        /// </summary>
        private int _flagCountDown = 120;
        /// <summary>
        /// 停止
        /// </summary>
        private bool IsProc;
        /// <summary>
        /// queryCount
        /// </summary>
        private int queryCount = 0;
        /// <summary>
        /// 倒计时计秒
        /// </summary>
        private int countDown = 120;

        /// <summary>
        /// The same waiting prompt is assigned to _queryingDetMsg in the constructor and is written
        /// directly in the micropay handler.
        /// </summary>
        private string _preMsg = "等待顾客输入密码确认付款，请提示顾客输入密码";

        /// <summary>
        /// Carries the reply from the polling worker's background thread to its completion handler.
        /// Null means the query threw or deserialized to nothing, and the handler treats that as a
        /// reason to query again.
        /// </summary>
        private WxPayReturnInfo _queryretinfo;
       
        #endregion

        #region 多线程查询变量

        //付款操作
        private string strCTRst = string.Empty;
        /// <summary>
        /// Filled by the payment completion handler with the type, message and stack trace of the
        /// failure and of any inner exception, then logged.
        /// </summary>
        private string reqExStr = "";

        //退款操作
        private string strCRefund = string.Empty;
        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        public FrmWaitWx(WxPayInfo pay, MyTradeType tradeType)
        {
            // Designer controls must exist before the label and field assignments below touch
            // them.
            InitializeComponent();

            this.payinfo = pay;

            // The trade type picks the worker started in the Load handler. The payment path later
            // switches it to payquery so the timer shows the query count.
            this._TradeType = tradeType;
            // Shows the full 120 seconds before the first tick.
            lblTick.Text = countDown.ToString();
            // Load copies this into lblMsg when the form opens in payquery mode.
            _queryingDetMsg = "等待顾客输入密码确认付款，请提示顾客输入密码";

        }

        /// <summary>
        /// Public and writable, so a caller can set or read the mode directly; the micropay handler
        /// and PayExpProc1 overwrite it with payquery.
        /// </summary>
        public MyTradeType _TradeType;

        /// <summary>
        /// 交易状态
        /// </summary>
        public wxpay_trade_state trade_status
        {
            // Read-only for callers; it stays at NOTPAY unless a handler records a state. For
            // example, a micropay reply with return_code FAIL closes the form and leaves NOTPAY.
            get { return _trade_status; }
        }

        /// <summary>
        /// 退款状态
        /// </summary>
        public wxpay_refund_status refund_status
        {
            // Unlike trade_status, this has a setter, so a caller can preset the refund state;
            // CreateRefund's completion handler overwrites it only on success.
            get { return _refund_status; }
            set { _refund_status = value; }
        }

        /// <summary>
        /// Set on the second press of the cancel button, just before FrmMain.EnvExit is called.
        /// </summary>
        private bool _exit=false;//退出交易程序


        public bool ManualCancel { get; set; }

        /// <summary>
        /// Counts presses of the OK button that did not settle the trade; the count is shown in
        /// lblLoading.
        /// </summary>
        private int _btnClick = 0;
        /// <summary>
        /// The result text callers read after the dialog closes. Handlers set it on failure, on
        /// final query states, and on some success paths; the micropay and refund success paths
        /// leave it as it was.
        /// </summary>
        public string LabelReturnMsg { get; set; }

        /// <summary>
        /// Set by the first press of the cancel button so the polling loop does not start another
        /// round. A query already in flight still completes and may close the form.
        /// </summary>
        private bool _stopQueryBw = false;


        private string _queryingDetMsg = "";
        
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FrmInitData_Load(object sender, EventArgs e)
        {
            // Payment mode only changes the loading caption; the prompt in lblMsg stays hidden
            // until a reply makes the outcome uncertain.
            if (this._TradeType == MyTradeType.payment)//条码支付
                lblLoading.Text = "正在创建交易，请稍等";

            // Refunds hide the cancel button, so the two-step cancel in btnExit_Click cannot be
            // reached during a refund.
            if (this._TradeType == MyTradeType.refund)
            {
                lblLoading.Text = "正在退款，请稍等";
                btnExit.Visible = false;
            }
            if (this._TradeType == MyTradeType.payquery)
            {
                lblMsg.Text = _queryingDetMsg;
                lblMsg.Visible = true;
            }
            // The timer runs for every mode. Besides the countdown, it is the only thing that
            // enables the cancel button, which the designer leaves disabled.
            timer1.Enabled = true;

            // Exactly one worker starts here. Any mode other than payment or refund, including
            // payquery, goes straight to the polling loop.
            if (this._TradeType == MyTradeType.payment)//付款操作进行时
                this.bwTrans.RunWorkerAsync();
            else if (this._TradeType == MyTradeType.refund)
            {
                this.bwRefund.RunWorkerAsync();
            }
            else
            {
                this.bwQuery.RunWorkerAsync();
            }
        }

        /// <summary>
        /// lbl随倒计时变化
        /// </summary>
        public void timer1_Tick(object sender, EventArgs e)
        {
            //更新倒计时
            countDown--;
            // Clamps the countdown at zero. The timer keeps ticking after that, and closing the
            // form is left to the handlers rather than to the countdown.
            if (countDown <= 0) countDown = 0;
            // Ticks can still arrive while the form is being torn down, so label updates are
            // skipped once it is disposed.
            if (!this.IsDisposed)
            {
                DisplayLblMsg();
            }
            // The elapsed seconds are 120 minus the remaining count, so the button unlocks on the
            // tick that brings countDown to 90. Once the count is clamped at zero the difference
            // stays 120, so the check keeps passing.
            if ((System.Math.Abs(_flagCountDown) - System.Math.Abs(countDown)) >= 30)
            {
                // Enabling only when still disabled keeps focus from being pulled back to the
                // button every second.
                if (btnExit.Enabled == false)
                {
                    btnExit.Enabled = true;
                    btnExit.Focus();
                }
            }
        }

        private void DisplayLblMsg()
        {
            // Refreshes the tick label each second; in payquery mode it also shows how many polls
            // bwQuery_DoWork has counted.
            lblTick.Text = countDown.ToString();
            if (this._TradeType == MyTradeType.payquery)
            {
                lblLoading.Text = "正在查询交易状态(" + queryCount.ToString() + "次)";
                lblLoading.Visible = true;
            }
        }

        /// <summary>
        /// 反复查询交易直到成功
        /// </summary>
        private void orderquery()
        {
            // A trade already marked CLOSED closes the form before another query is sent.
            if (this.trade_status == wxpay_trade_state.CLOSED)
            {
                timer1.Enabled = false;
                this.Close();
            }

            // QueryCore exceptions are not caught here and go to this method's caller.
            WxPayReturnInfo retinfo = QueryCore();
            if (retinfo != null)
            {
                if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        // A reply without trade_state is treated as NOTPAY, which the branch below
                        // leaves without action.
                        string trade_status = "NOTPAY";
                        if (!string.IsNullOrEmpty(retinfo.trade_state) && !string.IsNullOrEmpty(retinfo.trade_state.Trim()))
                        {
                            trade_status = retinfo.trade_state.Trim().ToUpper();
                        }

                        if (trade_status == "CLOSED")
                        {
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.CLOSED;
                            this.lblLoading.Text = "交易已关闭，支付失败！";
                            this.Close();
                        }
                        else if (trade_status == "REVOKED")
                        {
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.REVOKED;
                            this.lblLoading.Text = "交易已撤销，支付失败！";
                            this.Close();
                        }
                        else if (trade_status == "PAYERROR")
                        {
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.PAYERROR;
                            this.lblLoading.Text = "支付失败，需要重新扫码。(输错密码或其他原因，如银行返回失败。)";
                            this.Close();
                        }
                        else if (trade_status == "SUCCESS")//(1)trade_state=SUCCESS，则更新流水表售价，退出本界面
                        {
                            timer1.Enabled = false;
                            if (!string.IsNullOrEmpty(retinfo.transaction_id))
                            {
                                FrmMain._transaction_id = retinfo.transaction_id;
                            }
                            this._trade_status = wxpay_trade_state.SUCCESS;
                            this.lblLoading.Text = "支付成功！";
                            this.Close();
                        }
                        else if (trade_status == "USERPAYING")//重新查询
                        {
                            this.lblLoading.Text = "用户支付中";
                        }
                        else if (trade_status == "NOTPAY")
                        {

                        }
                        else
                        {
                            // Any other state stops the timer and closes the form. Only REFUND and
                            // NOPAY are recorded; other states leave _trade_status unchanged.
                            timer1.Enabled = false;
                            if (trade_status == "REFUND")
                            {
                                this._trade_status = wxpay_trade_state.REFUND;
                            }
                            if (trade_status == "NOPAY")
                            {
                                this._trade_status = wxpay_trade_state.NOPAY;
                            }
                            this.Close();
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "FAIL")
                {
                    if (!string.IsNullOrEmpty(retinfo.return_msg))
                    {
                        this.lblLoading.Text = retinfo.return_msg;
                    }

                    this.Close();
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 反复查询退款状态直到成功
        /// </summary>
        private void refundquery()
        {
            // A refund already marked FAIL closes the form before another status query is sent.
            if (this.refund_status == wxpay_refund_status.FAIL)
            {
                timer1.Enabled = false;
                this.Close();
            }

            // Unlike QueryCore, this request uses WebClient without the configured timeout, and it
            // posts the same payinfo JSON to the refundquery path.
            WebClient wc = new WebClient();
            wc.Headers["Content-Type"] = "application/json";
            wc.Encoding = System.Text.Encoding.UTF8;
            string sendjson = JsonConvert.SerializeObject(this.payinfo);
            string serverip = FrmMain.payinfo.wxpay_serverip;
            string refundjson = wc.UploadString("http://" + serverip + ":18916/wxpay/refundquery", "POST", sendjson);
            WxPayReturnInfo retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(refundjson);
            if (retinfo != null)
            {
                if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        // Stays NOTPAY when the XML cannot be parsed or the node is missing, and
                        // no branch below acts on NOTPAY.
                        string query_refund_status = "NOTPAY";
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(retinfo.org_xml_wx);
                            // refund_count is one-based, while the status nodes in the raw XML are
                            // numbered from zero. For example, refund_count 2 reads
                            // xml/refund_status_1, the latest refund. A refund_count of 0 builds
                            // refund_status_-1, which matches no node.
                            int refund_count = retinfo.refund_count - 1;
                            string n = string.Format("xml/refund_status_{0}", refund_count);
                            XmlNode nd = doc.SelectSingleNode(n);
                            if (nd != null)
                            {
                                query_refund_status = nd.InnerText;
                            }
                        }
                        catch
                        {
                        }

                        if (query_refund_status == "NOTSURE")
                        {
                            timer1.Enabled = false;
                            this._refund_status = wxpay_refund_status.NOTSURE;
                            this.lblLoading.Text = "交易已关闭，支付失败！";
                            this.Close();
                        }
                        else if (query_refund_status == "CHANGE")
                        {
                            timer1.Enabled = false;
                            this._refund_status = wxpay_refund_status.CHANGE;
                            this.lblLoading.Text = "交易已撤销，支付失败！";
                            this.Close();
                        }
                        else if (query_refund_status == "SUCCES" || query_refund_status == "PROCESSING")
                        {
                            timer1.Enabled = false;
                            this._refund_status = wxpay_refund_status.SUCCES;
                            if (query_refund_status == "PROCESSING")
                            {
                                this._refund_status = wxpay_refund_status.PROCESSING;
                            }
                            this.lblLoading.Text = "支付成功！";
                            this.Close();
                        }
                    }
                }
            }
        }




        /// <summary>
        /// 撤销处理
        /// </summary>
        public void btnESC_Click(object sender, EventArgs e)
        {
            // Asks before reversing. Answering No leaves the form and the polling untouched.
            string strHint = "是否撤销交易？" + Environment.NewLine +
                "如果此订单用户支付失败，微信支付系统会将此订单关闭；" + Environment.NewLine +
                "如果用户支付成功，微信支付系统会将此订单资金退还给用户。";
            DialogResult dialogResult = MessageBox.Show(strHint, "", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.No)
            {
                return;
            }


            // Counts replies that ask for a retry. Once it reaches 3, every later retry asks the
            // operator, because the count is never reset.
            int tryCancelCout = 0;
            // Each pass posts one reverse request synchronously on the calling thread. A retry
            // starts the next pass at once, with no pause in between.
            while (true)
            {
                try
                {
                    string sendjson = JsonConvert.SerializeObject(this.payinfo);//JSON序列化字符串
                    string serverip = FrmMain.payinfo.wxpay_serverip;

                    string strMyResult = string.Empty;

                    GLog.WLog("开始撤销");

                    string strActionUrl = "http://" + serverip + ":18916/wxpay/reverse";

                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sendjson);

                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strActionUrl);
                    // httpTimeOut is in seconds, and both timeouts take milliseconds; for example,
                    // 30 becomes 30000.
                    request.Timeout = FrmMain.httpTimeOut * 1000;
                    request.ReadWriteTimeout = FrmMain.httpTimeOut * 1000;
                    request.Method = "POST";
                    request.ContentType = "application/json;charset=utf-8";
                    request.ContentLength = bytes.Length;

                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }

                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    // The 800-byte array is replaced by the MemoryStream contents below, so the
                    // reply is not limited to 800 bytes.
                    byte[] bytes2 = new byte[800];
                    using (Stream stream2 = response.GetResponseStream())
                    {
                        int bufferSize = 1024;
                        int count2 = 0;
                        using (System.IO.MemoryStream ms = new MemoryStream())
                        {
                            byte[] buffer = new byte[bufferSize];
                            do
                            {
                                // Reads in 1024-byte chunks until Read returns 0. The last pass
                                // writes zero bytes, which leaves the stream unchanged.
                                count2 = stream2.Read(buffer, 0, bufferSize);
                                ms.Write(buffer, 0, count2);
                            }
                            while (count2 > 0);
                            bytes2 = ms.ToArray();
                        }
                    }
                    strMyResult = System.Text.Encoding.UTF8.GetString(bytes2);
                    GLog.WLog("撤销结束，结果：" + strMyResult);

                    WxPayReturnInfo retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(strMyResult);
                    // return_code SUCCESS means the server answered. result_code SUCCESS then
                    // means the reversal took effect, so the trade is recorded as CLOSED.
                    if (retinfo != null && !string.IsNullOrEmpty(retinfo.return_code)
                        && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                    {
                        if (!string.IsNullOrEmpty(retinfo.result_code)
                            && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                        {
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.CLOSED;
                            this.lblLoading.Text = "交易撤销成功";
                            this.Close();
                            return;
                        }
                        else if (!string.IsNullOrEmpty(retinfo.result_code)
                            && retinfo.result_code.Trim().ToUpper() == "FAIL"
                            && !string.IsNullOrEmpty(retinfo.recall)
                            && retinfo.recall.Trim().ToUpper() == "Y")//需要重试
                        {
                            tryCancelCout++;
                            if (tryCancelCout >= 3)
                            {
                                string strHintTryZF = "交易撤销失败，是否重试？" + Environment.NewLine +
                                    "是：继续重试撤销。" + Environment.NewLine +
                                    "否：退出交易。";
                                DialogResult dialogResultZF = MessageBox.Show(strHintTryZF, "", MessageBoxButtons.YesNo);
                                if (dialogResultZF == DialogResult.No)
                                {
                                    timer1.Enabled = false;
                                    this.Close();
                                    return;
                                }
                            }
                            continue;
                        }
                    }
                    // Any other reply, including a null one or a FAIL without recall Y, ends the
                    // loop and falls through to the exit prompt below.
                    break;
                }
                catch (Exception ex)
                {
                    // An exception from the request or the parsing asks every time, not only after
                    // three tries; Yes starts the loop again.
                    string strHint2TryZF = "交易撤销失败，是否重试？" + Environment.NewLine +
                    "是：继续重试撤销。" + Environment.NewLine +
                    "否：退出交易。" + ex.Message;
                    DialogResult dialogResult2ZF = MessageBox.Show(strHint2TryZF, "", MessageBoxButtons.YesNo);
                    if (dialogResult2ZF == DialogResult.No)
                    {
                        timer1.Enabled = false;
                        this.Close();
                        return;
                    }
                }
            }//end while
            // Reached only after a reply that neither succeeded nor asked for a retry. Answering
            // No keeps the form open with the timer still running.
            DialogResult dialogResult1 = MessageBox.Show("交易撤销失败，是否退出交易？", "",
            MessageBoxButtons.YesNo);
            if (dialogResult1 == DialogResult.Yes)
            {
                timer1.Enabled = false;
                this.Close();
            }
        }





        /// <summary>
        /// 程序截取按键消息
        /// </summary>
        private void FrmWait_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so these keys reach the form before any focused
            // button.
            switch (e.KeyCode)
            {
                //禁用Esc键
                case Keys.Escape:
                    e.Handled = true;
                    break;
                //禁用alf+F4键
                case Keys.F4:
                    // Only Alt+F4 is marked handled; F4 on its own passes through.
                    if (e.Alt)
                        e.Handled = true;
                    break;
            }
        }

        public WxPayReturnInfo QueryCore()
        {
            // Posts the same payinfo JSON used to create the trade to the orderquery path. The
            // server address comes from FrmMain.payinfo, not from this form's copy.
            string sendjson = JsonConvert.SerializeObject(this.payinfo);
            string serverip = FrmMain.payinfo.wxpay_serverip;
            // Cleared first, so a request that throws leaves QueryRst empty rather than holding
            // the previous reply.
            this.QueryRst = string.Empty;
            string strActionUrl = "http://" + serverip + ":18916/wxpay/orderquery";
            GLog.WLog("发送查询请求");
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sendjson);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strActionUrl);
            request.Timeout = FrmMain.httpTimeOut * 1000;
            request.ReadWriteTimeout = FrmMain.httpTimeOut * 1000;
            request.Method = "POST";
            request.ContentType = "application/json;charset=utf-8";
            request.ContentLength = bytes.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }

            // Any network or HTTP error status throws from GetResponse. The exception is not
            // caught here; it reaches e.Error in the polling worker or the catch in btnOK_Click.
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            byte[] bytes2 = new byte[800];
            using (Stream stream2 = response.GetResponseStream())
            {
                int bufferSize = 1024;
                int count=0;
                using (System.IO.MemoryStream ms = new MemoryStream())
                {
                    byte[] buffer = new byte[bufferSize];
                    do
                    {
                         count = stream2.Read(buffer, 0, bufferSize);
                        ms.Write(buffer, 0, count);
                    }
                    while (count > 0);
                    bytes2 = ms.ToArray();
                }
            }
            this.QueryRst = System.Text.Encoding.UTF8.GetString(bytes2);
            GLog.WLog("收到查询请求结果,json=>" + this.QueryRst);
            // Returns null when the body deserializes to nothing; every caller treats null as an
            // unsettled trade.
            WxPayReturnInfo retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(this.QueryRst);
            return retinfo;
        }

        private void FrmWaitWx_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Stops the countdown on every close path, including closes the handlers request
                // while a worker may still be running.
                timer1.Enabled = false;
            }
            catch (Exception ex)
            {
                GLog.WLog("FrmWaitWx_FormClosing ex:" + ex.Message);
            }
        }

        
        #region 查询
        /// <summary>
        /// Runs on a worker thread. It counts the attempt before sleeping, so the label shows 1
        /// during the first five-second wait.
        /// </summary>
        private void bwQuery_DoWork(object sender, DoWorkEventArgs e)
        {
            queryCount++;
            // The five-second pause comes before every query, including the first, so one polling
            // round takes about five seconds plus the request time.
            System.Threading.Thread.Sleep(5000);
            // Cleared before the call, so an exception from QueryCore leaves null rather than the
            // previous round's reply.
            this._queryretinfo = null;
            this._queryretinfo = this.QueryCore();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork finishes and maps the polled reply to a final state
        /// or another round.
        /// </summary>
        private void bwQuery_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are only logged; _queryretinfo is null in that case, so control falls to the
            // restart at the end.
            if (e.Error != null)
            {
                Exception ex = e.Error;
                GLog.WLog("查询交易状态时异常:" + MU.GED(ex));
            }

            WxPayReturnInfo retinfo = this._queryretinfo;
            if (retinfo != null)
            {
                if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        // An empty trade_state is read as USERPAYING here, so polling continues;
                        // orderquery defaults to NOTPAY instead.
                        string trade_status = "USERPAYING";
                        if (!string.IsNullOrEmpty(retinfo.trade_state)
                            && !string.IsNullOrEmpty(retinfo.trade_state.Trim()))
                        {
                            trade_status = retinfo.trade_state.Trim().ToUpper();
                        }

                        GLog.WLog("返回的交易状态:" + trade_status);

                        // Each final state below deletes the INI record written when the outcome
                        // became uncertain, stops the timer, records the state and message, and
                        // closes.
                        if (trade_status == "CLOSED")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.CLOSED;
                            this.LabelReturnMsg = "交易已关闭，支付失败！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "REVOKED")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.REVOKED;
                            this.LabelReturnMsg = "交易已撤销，支付失败！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "PAYERROR")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.PAYERROR;
                            this.LabelReturnMsg = "支付失败，需要重新扫码。(输错密码或其他原因，如银行返回失败。)";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "SUCCESS")//(1)trade_state=SUCCESS，则更新流水表售价，退出本界面
                        {
                            DelLast();
                            timer1.Enabled = false;
                            if (!string.IsNullOrEmpty(retinfo.transaction_id))
                            {
                                FrmMain._transaction_id = retinfo.transaction_id;
                            }
                            this._trade_status = wxpay_trade_state.SUCCESS;
                            this.LabelReturnMsg = "支付成功！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "USERPAYING")//重新查询
                        {
                            // USERPAYING is the only SUCCESS state that falls through to the
                            // restart below, so polling continues while the customer is still
                            // confirming.
                            this.LabelReturnMsg = "用户支付中";
                        }
                        else if (trade_status == "NOTPAY")
                        {
                            // In this loop NOTPAY is final, unlike in orderquery, and means the
                            // customer closed the payment prompt.
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.NOTPAY;
                            this.LabelReturnMsg = "支付失败，客户在手机上关闭了付款界面(密码输入界面点击了关闭)。";
                            this.Close();
                            return;
                        }
                        else
                        {
                            // Other states end polling with the raw state as the message; only
                            // REFUND and NOPAY also change _trade_status.
                            DelLast();
                            timer1.Enabled = false;
                            if (trade_status == "REFUND")
                            {
                                this._trade_status = wxpay_trade_state.REFUND;
                            }
                            if (trade_status == "NOPAY")
                            {
                                this._trade_status = wxpay_trade_state.NOPAY;
                            }

                            this.LabelReturnMsg = trade_status;
                            this.Close();
                            return;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "FAIL")
                {
                    if (!string.IsNullOrEmpty(retinfo.return_msg))
                    {
                        this.LabelReturnMsg = retinfo.return_msg;
                    }

                    this.Close();
                    return;
                }
                else
                {
                    this.Close();
                    return;
                }
            }

            // Also reached when return_code is SUCCESS but result_code is not, so only a stop
            // request or a final state ends the loop.
            if (this._stopQueryBw)//停止了
            {
                GLog.WLog("_stopQueryBw:" + this._stopQueryBw.ToString());
                return;
            }
            GLog.WLog("已查询次数：" + this.queryCount.ToString());
            // The worker is no longer busy once its completion handler runs, so it can be
            // restarted from here to form the polling loop.
            this.bwQuery.RunWorkerAsync();
        }
        #endregion

        #region 付款
        private void bwTrans_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any exception from the request surfaces in the completion handler as e.Error; a
            // reply is passed on through strCTRst.
            this.CreateTrans();
        }

        /// <summary>
        /// Decides whether a micropay attempt failed for certain, succeeded, or left the payment
        /// unknown; only the unknown cases move on to polling.
        /// </summary>
        private void bwTrans_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Exception ex = e.Error;
                reqExStr = string.Format("异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.GetType().Name, ex.Message, ex.StackTrace);

                if (ex.InnerException != null)
                {
                    reqExStr += string.Format("InnerException异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.InnerException.GetType().Name, ex.InnerException.Message, ex.InnerException.StackTrace);
                }
                GLog.WLog("付款时异常：" + reqExStr);
                // A WebException other than a failed connection or name lookup may mean the order
                // reached the server, so the trade is polled instead of being reported as failed.
                if (ex is WebException)
                {
                    WebException webEx = (WebException)ex;
                    GLog.WLog("付款时Web异常：" + webEx.Message);
                    GLog.WLog("付款时Web异常,Status：" + webEx.Status.ToString());

                    if (webEx.Status != WebExceptionStatus.ConnectFailure
                        && webEx.Status != WebExceptionStatus.NameResolutionFailure)
                    {
                        GLog.WLog("准备异常处理");
                        PayExpProc1();
                        return;
                    }
                    else
                    {
                        LabelReturnMsg = "支付失败：无法连接服务器，请检查网络连接！";
                        GLog.WLog("bwTrans_RunWorkerCompleted:" + LabelReturnMsg);
                    }
                }
                else
                {
                    LabelReturnMsg = "支付失败：可能是网络问题。" + ex.Message;
                    GLog.WLog("bwTrans_RunWorkerCompleted:" + LabelReturnMsg);
                }
                this.Close();

                return;
            }

            // A body that cannot be parsed may still follow a charge, so it goes to polling rather
            // than failing.
            WxPayReturnInfo retinfo = null;
            try
            {
                retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(strCTRst);
            }
            catch (Exception ex)
            {
                string exx = "支付失败:无法接收服务器消息。" + ex.Message;
                if (!string.IsNullOrEmpty(strCTRst))
                {
                    exx += "RST:" + strCTRst;
                }
                LabelReturnMsg = exx;
                GLog.WLog(exx);
                
                PayExpProc1();

                return;
            }
            //通讯成功
            if (retinfo != null)
            {
                if (!string.IsNullOrEmpty(retinfo.return_code)
                  && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    // Success stores the transaction id for FrmMain and clears its cancel flag.
                    // LabelReturnMsg is left as it was on this path.
                    if (!string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        GLog.WLog("result_code:" + retinfo.result_code);
                        if (!string.IsNullOrEmpty(retinfo.transaction_id))
                        {
                            FrmMain._transaction_id = retinfo.transaction_id;
                        }
                        FrmMain._isCancel = false;

                        this._trade_status = wxpay_trade_state.SUCCESS;
                        this.Close();

                        return;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(retinfo.result_code)
                           && retinfo.result_code.Trim().ToUpper() == "FAIL"
                           && !string.IsNullOrEmpty(retinfo.err_code))
                        {
                            // These error codes mean the charge may still complete, so the handler
                            // saves the INI record, switches the form to payquery mode and starts
                            // polling. USERPAYING keeps the password prompt; the other two show
                            // the code with a request to check the customer's phone.
                            if (retinfo.err_code.Trim().ToUpper() == "USERPAYING"
                                || retinfo.err_code.Trim().ToUpper() == "SYSTEMERROR"
                                || retinfo.err_code.Trim().ToUpper() == "BANKERROR")
                            {
                                this.WriteLastQueryOrderIni("");
                                GLog.WLog("code:" + retinfo.err_code);
                                //显示查询信息
                                this._TradeType = MyTradeType.payquery;
                                lblMsg.Text = "等待顾客输入密码确认付款，请提示顾客输入密码";
                                lblMsg.Visible = true;
                                if (retinfo.err_code.Trim().ToUpper() == "SYSTEMERROR"
                                    || retinfo.err_code.Trim().ToUpper() == "BANKERROR")
                                {
                                    lblMsg.Text = retinfo.err_code.Trim() + "正在确认交易状态，请查看客户手机是否付款成功";
                                }

                                this.bwQuery.RunWorkerAsync();
                                return;
                            }
                        }
                        // Every other business failure closes the form with the description and
                        // code. AUTHCODEEXPIRE gets a message asking for the code to be entered
                        // again.
                        this.LabelReturnMsg = "支付失败:  " + retinfo.err_code_des + " (" + retinfo.err_code + ")";
                        if (!string.IsNullOrEmpty(retinfo.err_code) && retinfo.err_code.ToUpper() == "AUTHCODEEXPIRE")
                        {
                            //条码错误，可重新输入
                            this.LabelReturnMsg = "支付失败:条码错误，请重新输入！(" + retinfo.err_code_des + ")";
                        }
                    }
                }
                else
                {
                    // return_code other than SUCCESS: the generic message is refined below
                    // whenever return_msg is present.
                    this.LabelReturnMsg = "支付失败：未知错误。";
                    if (!string.IsNullOrEmpty(retinfo.return_msg))
                    {
                        GLog.WLog("return_code FAIL:" + retinfo.return_msg);
                        this.LabelReturnMsg = "支付失败:" + retinfo.return_msg;
                        if (retinfo.return_msg == "sub_mch_id参数格式错误")
                        {
                            this.LabelReturnMsg = "支付失败:子商户参数格式错误，请检查设置！(" + retinfo.return_msg + ")";
                        }
                        if (retinfo.return_msg == "商户号mch_id或sub_mch_id不存在")
                        {
                            this.LabelReturnMsg = "支付失败:子商户参数错误，请检查设置！(" + retinfo.return_msg + ")";
                        }

                        // Messages about response headers, the timeout text, or containing both
                        // "time" and "out" mean the outcome is unknown. For example, "The
                        // operation has timed out" lowercases to a string containing both words,
                        // so the trade is polled.
                        var returnMsgLower = "ResponseHeader".ToLower();
                        if (retinfo.return_msg.ToLower().Contains(returnMsgLower)
                            || retinfo.return_msg.Contains("操作超时")
                            || (retinfo.return_msg.ToLower().Contains("time") && retinfo.return_msg.ToLower().Contains("out")))
                        {
                            GLog.WLog("服务端返回的特殊错误需要查询交易状态.retinfo.return_msg:"  + retinfo.return_msg);
                            PayExpProc1();
                            return;
                        }
                    }
                }
            }
            else
            {
                // A null reply without an exception closes with a could-not-reach-service message.
                LabelReturnMsg = "支付失败:未能连接到服务。";
            }

            //最终关闭本界面
            this.Close();
        }

        /// <summary>
        /// Called on the worker thread. The reply is kept in strCTRst for the completion handler,
        /// and it is also returned.
        /// </summary>
        public string CreateTrans()
        {
            //向服务器端发送订单
            string strSendJson = JsonConvert.SerializeObject(this.payinfo);//JSON序列化字符串
            string serverip = FrmMain.payinfo.wxpay_serverip;

            string url = "http://" + serverip + ":18916/wxpay/micropay";
            GLog.WLog("创建交易，通讯开始");
            this.strCTRst = MU.HttpReq(url, strSendJson);//递送订单
            GLog.WLog("创建交易，通讯结束:" + this.strCTRst);

            return this.strCTRst;
        }

        /// <summary>
        /// The shared path for any micropay outcome that is unknown. It saves the order to the INI
        /// record first, so the record exists while polling runs, then switches to payquery mode
        /// and starts the loop.
        /// </summary>
        private void PayExpProc1()
        {
            //查询微信支付结果
            this.WriteLastQueryOrderIni("");
            lblMsg.Visible = true;
            lblMsg.Text = "创建交易时出现网络异常，请查看客户手机是否已付款。" + Environment.NewLine + "正在查询交易状态，请稍候";
            this._TradeType = MyTradeType.payquery;
            this.bwQuery.RunWorkerAsync();
        }


        #endregion

        #region 退款

        private void bwRefund_DoWork(object sender, DoWorkEventArgs e)
        {
            // The reply reaches the completion handler through strCRefund; any exception reaches
            // it as e.Error.
            this.CreateRefund();
        }

        private void bwRefund_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A request error shows a dialog, logs the details, and closes without changing
            // _refund_status.
            if (e.Error != null)
            {
                MU.ShowOK_top(e.Error.Message);
                GLog.WLog("bwRefund_RunWorkerCompleted-" + MU.GED(e.Error));
                this.Close();
                return;
            }
            try
            {
                // Parse errors are caught below and shown together with the raw reply before the
                // form closes.
                WxPayReturnInfo retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(this.strCRefund);
                if (retinfo != null)
                {
                    if (!string.IsNullOrEmpty(retinfo.return_code)
                  && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                    {
                        if (!string.IsNullOrEmpty(retinfo.result_code)
                            && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                        {
                            // On success the refund id is passed to FrmMain and its cancel flag
                            // cleared; LabelReturnMsg is left as it was.
                            this._refund_status = wxpay_refund_status.SUCCES;
                            if (!string.IsNullOrEmpty(retinfo.refund_id))
                            {
                                FrmMain._refund_id = retinfo.refund_id;
                            }
                            FrmMain._isCancel = false;
                            this.Close();
                            return;
                        }
                        else
                        {
                            this.LabelReturnMsg = "退款失败:" + retinfo.err_code + " " + retinfo.err_code_des;
                        }
                    }
                    else
                    {
                        this.LabelReturnMsg = "退款失败:" + retinfo.return_msg;
                    }
                }
                else
                {
                    LabelReturnMsg = "退款失败:未能连接到服务。";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + strCRefund);
            }

            //最终关闭本界面
            this.Close();
        }

        /// <summary>
        /// 退款
        /// </summary>
        private void CreateRefund()
        {
            //向服务器端发送订单
            string strSendJson = JsonConvert.SerializeObject(this.payinfo);//JSON序列化字符串
            // The server address comes from FrmMain.payinfo, while the body serializes this form's
            // payinfo.
            string serverip = FrmMain.payinfo.wxpay_serverip;

            string url = "http://" + serverip + ":18916/wxpay/refund";
            GLog.WLog("退款开始");
            this.strCRefund = MU.HttpReq(url, strSendJson);
            GLog.WLog("退款结束:" + this.strCRefund);
        }
        #endregion

        /// <summary>
        /// Works in two steps, and only after the timer has enabled the button. The first press
        /// stops the countdown and the polling loop and offers OK for manual queries; a second
        /// press, once OK is showing, calls FrmMain.EnvExit.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            GLog.WLog("点击了退出");

            // OK becomes visible only through the first press below, so its visibility marks
            // whether this is the second press.
            if (btnOK.Visible)
            {
                _exit = true;
                FrmMain.EnvExit();
            }
            else
            {
                btnOK.Visible = true;
                btnOK.Focus();
                // The payment method name from GParam fills the {0} placeholder in the
                // instructions.
                lblMsg.Text = string.Format("顾客正在支付中，请按以下的场景选择：" + Environment.NewLine + Environment.NewLine + "1、如果确认顾客交易支付成功，请选择确定键，将继续查询" + Environment.NewLine +
                        "当前交易。" + Environment.NewLine + Environment.NewLine
                        + "2、如果确认顾客取消了当前支付交易，请选择取消键，将" + Environment.NewLine + "回到结算界面，请再次按{0}付款或改用其它方式付款。" + Environment.NewLine,GParam._payWayName);
                timer1.Enabled = false;
                lblTick.Visible = false;
                // Stops the loop after the query in flight; bwQuery_RunWorkerCompleted checks this
                // flag before starting another round.
                this._stopQueryBw = true;
            }
        }

        private void zbak()
        {
        }

        /// <summary>
        /// Sends one order query on the UI thread and applies the same state handling as the
        /// polling loop. Whatever settles nothing, including an exception or USERPAYING, only
        /// increments the counter in red.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //订单查询
            WxPayReturnInfo retinfo = null;
            try
            {
                // Exceptions are logged and retinfo stays null, which leads to the retry message
                // at the end.
                retinfo = this.QueryCore();
            }
            catch(Exception ex)
            {
                GLog.WLog("btnOK_Click:" + MU.GED(ex));
            }

            if (retinfo != null)
            {
                if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        // An empty trade_state counts as USERPAYING, which leads to the retry
                        // message instead of closing.
                        string trade_status = "USERPAYING";
                        if (!string.IsNullOrEmpty(retinfo.trade_state)
                            && !string.IsNullOrEmpty(retinfo.trade_state.Trim()))
                        {
                            trade_status = retinfo.trade_state.Trim().ToUpper();
                        }

                        GLog.WLog("返回的交易状态:" + trade_status);

                        if (trade_status == "CLOSED")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.CLOSED;
                            this.LabelReturnMsg = "交易已关闭，支付失败！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "REVOKED")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.REVOKED;
                            this.LabelReturnMsg = "交易已撤销，支付失败！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "PAYERROR")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.PAYERROR;
                            this.LabelReturnMsg = "支付失败，需要重新扫码。(输错密码或其他原因，如银行返回失败。)";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "SUCCESS")//(1)trade_state=SUCCESS，则更新流水表售价，退出本界面
                        {
                            DelLast();
                            timer1.Enabled = false;
                            if (!string.IsNullOrEmpty(retinfo.transaction_id))
                            {
                                FrmMain._transaction_id = retinfo.transaction_id;
                            }
                            this._trade_status = wxpay_trade_state.SUCCESS;
                            this.LabelReturnMsg = "支付成功！";
                            this.Close();
                            return;
                        }
                        else if (trade_status == "USERPAYING")//重新查询
                        {
                            this.LabelReturnMsg = "用户支付中";
                        }
                        else if (trade_status == "NOTPAY")
                        {
                            DelLast();
                            timer1.Enabled = false;
                            this._trade_status = wxpay_trade_state.NOTPAY;
                            this.LabelReturnMsg = "支付失败，客户在手机上关闭了付款界面(密码输入界面点击了关闭)。";
                            this.Close();
                            return;
                        }
                        else
                        {
                            DelLast();
                            timer1.Enabled = false;
                            if (trade_status == "REFUND")
                            {
                                this._trade_status = wxpay_trade_state.REFUND;
                            }
                            if (trade_status == "NOPAY")
                            {
                                this._trade_status = wxpay_trade_state.NOPAY;
                            }

                            this.LabelReturnMsg = trade_status;
                            this.Close();
                            return;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(retinfo.return_code)
                    && retinfo.return_code.Trim().ToUpper() == "FAIL")
                {
                    if (!string.IsNullOrEmpty(retinfo.return_msg))
                    {
                        this.LabelReturnMsg = retinfo.return_msg;
                    }

                    this.Close();
                    return;
                }
                else
                {
                    this.Close();
                    return;
                }
            }

            // Reached for a null reply, for USERPAYING, and for a SUCCESS return_code with a
            // non-SUCCESS result_code; the form stays open for another press.
            _btnClick++;
            lblLoading.Text = string.Format("没有查到支付成功交易{0}次，可继续按确定查询支付交易", _btnClick.ToString());
            lblLoading.ForeColor = Color.Red;
        }

        /// <summary>
        /// 写订单查询INI
        /// </summary>
        public void WriteLastQueryOrderIni(string tradeStatus)
        {
            SIIniFile.SetLocalSysParam(GParam.IniSectionName, "trade_status", tradeStatus, GParam.LastQueryOrderIniFname);
            SIIniFile.SetLocalSysParam(GParam.IniSectionName, "out_trade_no", FrmMain.payinfo.out_trade_no, GParam.LastQueryOrderIniFname);
            SIIniFile.SetLocalSysParam(GParam.IniSectionName, "flow_no", FrmMain.payinfo.flow_no, GParam.LastQueryOrderIniFname);
            SIIniFile.SetLocalSysParam(GParam.IniSectionName, "total_fee", FrmMain.payinfo.total_fee.ToString(), GParam.LastQueryOrderIniFname);
        }

        /// <summary>
        /// Removes the last-query INI record after a final state. Any failure to delete, such as a
        /// missing file, is ignored, so the call can safely repeat.
        /// </summary>
        private void DelLast()
        {
            try
            {
                GLog.WLog("删除最后查询单据");
                File.Delete(GParam.LastQueryOrderIniFname);
            }
            catch (Exception)
            {
            }
        }
    }
}
