/*
 * Runs a merchant-scanned payment for an Order in a borderless dialog and closes itself, leaving
 * the outcome in index (1 paid, 0 otherwise) and the last response in _ret. On load it calls
 * Business.PaySettleMent once: "200" closes at once, "WAIT_BUYER_PAY" starts a 30-second timer
 * that re-queries the same order, and any other response shows its message and closes. Each timer
 * tick repeats the call until payment succeeds, fails, or the wait budget runs out.
 */
using GarroZo.Command;
using GarroZo.Model;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GarroZo.MelnoRo
{
    public class ScanPayPro : Form
    {
        private IContainer components = null;

        public PayModel _payModel = new PayModel();
        private int paytype = 1;
        private string code = "";
        private string payText = "";

        private Order order = new Order();
        public string out_trade_no = "";
        public Hashtable ht = new Hashtable();
        public Hashtable ht1 = new Hashtable();
        public WxPayData result = new WxPayData();
        public int index = 0;

        private string originalSystemTraceNum = string.Empty;
        public bool payFlag = false;

        private decimal paidMoney = 0;
        public PayResultInfo _ret = new PayResultInfo();
        public Result resultRet = new Result();
        public SettlementRet _settleRet = new SettlementRet();
        public CompletionRet _posSettleRet = new CompletionRet();
        private Business _bus = new Business();
        private Label label3;
        private ProgressBar progressBar1;
        private Label label1;
        private Label label2;
        private Label label4;
        private Label label5;
        private System.Windows.Forms.Timer t1;
        private int count = 0;
        public string orderNum = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order is stored before InitializeComponent because that method wires the Load
        /// handler, which passes this order to PaySettleMent.
        /// </summary>
        public ScanPayPro(Order _order)
        {
            this.order = _order;
            InitializeComponent();
        }

        private void ScanPayPro_Load(object sender, EventArgs e)
        {
            this.backgroundProgress_DoWork();
        }

        /// <summary>
        /// Adds the entered payText amount to the amount already held in _payModel; payText must
        /// parse as a decimal.
        /// </summary>
        private void ComputeMoeny()
        {
            paidMoney = 0;
            paidMoney = _payModel.paidMoney + Convert.ToDecimal(payText);
        }

        #region 商家扫支付
        //进度条
        private void backgroundProgress_DoWork()
        {
            this.progressBar1.Value = 60;
            // Update repaints the bar now, because the following PaySettleMent call runs
            // synchronously on the UI thread and blocks painting until it returns.
            this.progressBar1.Update();

            _ret = _bus.PaySettleMent(order);
            if (_ret.resultCode == "200")
            {
                this.index = 1;
                this.Close();
            }
            else
            { 
                if (_ret.basePlatformResponseData.baseMapResponse.code != null &&
                    _ret.basePlatformResponseData.baseMapResponse.code == "WAIT_BUYER_PAY")
                {
                    // The order number returned in the pending response is kept so each timer tick
                    // can re-query this same payment.
                    orderNum = _ret.basePlatformResponseData.baseMapResponse.fOrderNumber;
                    // The timer is created only once, so a repeated call does not add a second
                    // Tick subscription.
                    if (t1 == null)
                    {
                        this.t1 = new System.Windows.Forms.Timer();
                        this.t1.Interval = 30000;
                        this.t1.Tick += new System.EventHandler(this.t1_Tick);
                    }
                    this.t1.Start();
                }
                else
                {
                    MessageBox.Show(_ret.resultMsg);
                    this.Close();
                }
            }        
        }      
        
        private void t1_Tick(object sender, EventArgs e)
        {
            this.progressBar1.Value += 2;
            // count grows by 15000 per tick although ticks are 30000 ms apart, so it reaches 60000
            // on the fourth tick (15000, 30000, 45000, 60000), about two minutes after the first
            // call.
            this.count += 15000;
            // fRequery "1" with fOrderNum makes PaySettleMent query the pending order instead of
            // starting a new charge.
            order.fRequery = "1";
            this.progressBar1.Value = 80;
            order.fOrderNum = orderNum;
            _ret = _bus.PaySettleMent(order);
            if (_ret.resultCode == "200")
            {
                this.index = 1;
                this.progressBar1.Value = 100;
                t1.Stop();
                this.Close(); 
            }
            else
            {
                if (_ret.basePlatformResponseData.baseMapResponse.code != null &&
                    _ret.basePlatformResponseData.baseMapResponse.code == "WAIT_BUYER_PAY")
                {
                    // While the buyer is still paying and the budget is not used up, the tick does
                    // nothing more and the timer keeps running.
                    if (count >= 60000)
                    {
                        this.progressBar1.Value = 100;
                        t1.Stop();
                        this.count = 0;
                        MessageBox.Show("操作失败,请重新操作");
                        this.index = 0;
                        this.ht.Clear();
                        this.ht1.Clear();
                        this.Close();
                    }
                }
                else
                {
                    // Any response other than success or "WAIT_BUYER_PAY" ends polling at once and
                    // reports the service message.
                    t1.Stop();
                    this.index = 0;
                    this.ht.Clear();
                    this.ht1.Clear();
                    MessageBox.Show(_ret.resultMsg);
                    this.Close();
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Builds the fixed layout of a progress bar and five labels, and registers ScanPayPro_Load
        /// last so the payment starts when the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new Label();
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            base.SuspendLayout();
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label3.Location = new Point(12, 105);
            this.label3.Name = "label3";
            this.label3.Size = new Size(458, 21);
            this.label3.TabIndex = 120;
            this.label3.Text = "支付中，顾客可能在进行以下操作，支付完成页面将自动关闭！";
            this.progressBar1.Location = new Point(50, 57);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(352, 34);
            this.progressBar1.TabIndex = 121;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(46, 137);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 21);
            this.label1.TabIndex = 122;
            this.label1.Text = "1：输入密码！";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(46, 158);
            this.label2.Name = "label2";
            this.label2.Size = new Size(195, 21);
            this.label2.TabIndex = 123;
            this.label2.Text = "2：绑定一张新的银行卡！";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label4.ForeColor = Color.Red;
            this.label4.Location = new Point(46, 180);
            this.label4.Name = "label4";
            this.label4.Size = new Size(211, 21);
            this.label4.TabIndex = 124;
            this.label4.Text = "3：开通蚂蚁花呗进行支付！";
            this.label5.AutoSize = true;
            this.label5.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label5.ForeColor = Color.Red;
            this.label5.Location = new Point(46, 201);
            this.label5.Name = "label5";
            this.label5.Size = new Size(55, 21);
            this.label5.TabIndex = 125;
            this.label5.Text = "4：.....";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            base.ClientSize = new Size(468, 248);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.label3);
            this.ForeColor = SystemColors.ControlDark;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "ScanPayPro";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ScanPayPro";
            base.Load += new EventHandler(this.ScanPayPro_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion

    }


}
