/*
 * Runs one WeChat Pay barcode sale or refund for a caller that fills the static payinfo before the
 * form loads, and reports the outcome through an INI result file. For a sale the cashier scans the
 * customer's phone payment code; for a refund the work starts at once on load. Before a sale, a
 * leftover query file for the same flow number and amount can be resumed as a status query. Each
 * operation signs a copy of payinfo through MakeModel and hands it to the modal FrmWaitWx, which
 * does the server exchange and exposes the status, a cancel flag and a message. Paths that finish
 * a transaction call the static EnvExit, which records the static _isCancel flag and transaction
 * ids and then exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;

namespace QuariRel
{
    /// <summary>
    /// Single payment form; its static fields are shared with the static EnvExit, so only one
    /// transaction can be in progress per process.
    /// </summary>
    public class FrmMain : Form
    {
        private IContainer components;
        private Label label4;
        private TextBox txtAmt;
        private TextBox txtBarCode;
        private Label label1;
        private NumKeyBoard numKeyBoard1;
        private TextBox lblMessage;
        private PictureBox pictureBox1;
        private Label label2;
        private LinkLabel lblDetail;
        private LinkLabel lblCopy;
        /// <summary>
        /// Starts as true, so any exit through EnvExit that was not preceded by a confirmed success
        /// writes wxpay_tradeflag "0".
        /// </summary>
        public static bool _isCancel = true;
        /// <summary>
        /// EnvExit writes this to the result file only when it is non-empty and the sale branch is
        /// taken.
        /// </summary>
        public static String _transaction_id = String.Empty;
        /// <summary>
        /// Written by EnvExit only on the refund branch and only when non-empty.
        /// </summary>
        public static String _refund_id = String.Empty;
        /// <summary>
        /// Within this class only ScanBarCodePay assigns it, from the code_url returned with a
        /// created order.
        /// </summary>
        public static String _code_url = String.Empty;
        public static int httpTimeOut = 30;
        /// <summary>
        /// Releases the designer's component container before the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.label4 = new System.Windows.Forms.Label();
            this.txtAmt = new System.Windows.Forms.TextBox();
            this.txtBarCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDetail = new System.Windows.Forms.LinkLabel();
            this.lblCopy = new System.Windows.Forms.LinkLabel();
            this.numKeyBoard1 = new NumKeyBoard();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(32, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 15);
            this.label4.TabIndex = 17;
            this.label4.Text = "应付金额：";
            // 
            // txtAmt
            // 
            this.txtAmt.Enabled = false;
            this.txtAmt.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtAmt.Location = new System.Drawing.Point(123, 48);
            this.txtAmt.Name = "txtAmt";
            this.txtAmt.Size = new System.Drawing.Size(207, 24);
            this.txtAmt.TabIndex = 18;
            // 
            // txtBarCode
            // 
            this.txtBarCode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBarCode.Location = new System.Drawing.Point(123, 84);
            this.txtBarCode.Name = "txtBarCode";
            this.txtBarCode.Size = new System.Drawing.Size(207, 24);
            this.txtBarCode.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(32, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 15);
            this.label1.TabIndex = 19;
            this.label1.Text = "手机条码：";
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(37, 111);
            this.lblMessage.Multiline = true;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.ReadOnly = true;
            this.lblMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.lblMessage.Size = new System.Drawing.Size(293, 48);
            this.lblMessage.TabIndex = 22;
            this.lblMessage.Visible = false;
            this.lblMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lblMessage_KeyDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(278, 225);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(59, 53);
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(130, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "微信支付";
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Location = new System.Drawing.Point(332, 114);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(29, 24);
            this.lblDetail.TabIndex = 25;
            this.lblDetail.TabStop = true;
            this.lblDetail.Text = "查看\r\n详情";
            this.lblDetail.Visible = false;
            this.lblDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDetail_LinkClicked);
            // 
            // lblCopy
            // 
            this.lblCopy.AutoSize = true;
            this.lblCopy.Location = new System.Drawing.Point(332, 147);
            this.lblCopy.Name = "lblCopy";
            this.lblCopy.Size = new System.Drawing.Size(29, 12);
            this.lblCopy.TabIndex = 26;
            this.lblCopy.TabStop = true;
            this.lblCopy.Text = "复制";
            this.lblCopy.Visible = false;
            this.lblCopy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCopy_LinkClicked);
            // 
            // numKeyBoard1
            // 
            this.numKeyBoard1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(227)))), ((int)(((byte)(232)))));
            this.numKeyBoard1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numKeyBoard1.BackgroundImage")));
            this.numKeyBoard1.Location = new System.Drawing.Point(35, 170);
            this.numKeyBoard1.Name = "numKeyBoard1";
            this.numKeyBoard1.Size = new System.Drawing.Size(305, 164);
            this.numKeyBoard1.TabIndex = 21;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 346);
            this.Controls.Add(this.lblCopy);
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.numKeyBoard1);
            this.Controls.Add(this.txtBarCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtAmt);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "微信支付";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmMain_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Stops the Return key from starting a second payment; it stays true while btnOk_Click
        /// blocks on the modal waiting form, and FrmMain_KeyDown clears it afterwards.
        /// </summary>
        private bool isBusy = false;
        /// <summary>
        /// Must be assigned by the caller before the form is shown; Load and EnvExit read it
        /// directly, and a null value throws in Load, which is caught there and ends the program
        /// without a result file.
        /// </summary>
        public static WxPayInfo payinfo;
        /// <summary>
        /// Parsed from the amount box in btnOk_Click: positive for a sale, negative for a refund.
        /// </summary>
        private decimal _returnMoney = 0;
        /// <summary>
        /// Filled only by CreateQuery with the result of a single status query.
        /// </summary>
        private WxPayReturnInfo wpriQuery;
        private int _queryRetryCount = 0;

        public decimal ReturnMoney
        {
            get { return this._returnMoney; }
        }
        String reqExStr = "";
        /// <summary>
        /// Signed copy of payinfo built by MakeModel; this is what the waiting form receives, so
        /// payinfo itself keeps its secret fields.
        /// </summary>
        private WxPayInfo _copyPay = new WxPayInfo();
        /// <summary>
        /// Builds the controls first, because the placement below reads this.Width and this.Height,
        /// which are only final after InitializeComponent.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            GLog.WLog("FrmMain");
            // Manual placement overrides the designer's CenterScreen, so the Left and Top below
            // take effect. They centre the form on the working area, rounded by "F0": a 985-pixel
            // gap gives 492.5, shown as 493.
            this.StartPosition = FormStartPosition.Manual;
            //窗口居中
            this.Left = int.Parse(((decimal)(Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2).ToString("F0"));
            this.Top = int.Parse(((decimal)(Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2).ToString("F0"));
        }

        /// <summary>
        /// Sets the title with the assembly version, then either prepares a sale (with the option
        /// to resume an unfinished query) or starts a refund immediately.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            this.Text = "微信支付  [程序:" + GetAppVer() + "]";
            GLog.WLog("FrmMain_Load   this.Text:" + this.Text);
            try
            {
                // Only "A", trimmed and case-insensitive, takes the sale path here; every other
                // value is treated as a refund.
                if (payinfo.sell_way.Trim().ToUpper() == "A")
                {
                    //1、先看是否有命令行中请求的.GParam.LastQueryOrderIniFname
                    if (File.Exists(GParam.LastQueryOrderIniFname))
                    {
                        //如果有，则询问是否需要转入到这个查询中，是则转入
                        String tmpOut_trade_no =
                            SIIniFile.GetLocalSysParam(GParam.IniSectionName, "out_trade_no", "", GParam.LastQueryOrderIniFname);
                        // All three values come from the same section of the leftover query file,
                        // defaulting to empty when absent.
                        String tmpflow_no =
                            SIIniFile.GetLocalSysParam(GParam.IniSectionName, "flow_no", "", GParam.LastQueryOrderIniFname);
                        String tmptotal_fee =
                            SIIniFile.GetLocalSysParam(GParam.IniSectionName, "total_fee", "", GParam.LastQueryOrderIniFname);
                        GLog.WLog("有未完成的查询单据:flow_no:" + tmpflow_no + " total_fee：" + tmptotal_fee);
                        // The file is reused only when both the flow number (ignoring case and
                        // surrounding spaces) and the amount match; total_fee is in hundredths, so
                        // a stored "1250" must equal payinfo.total_fee 1250, shown as 12.50.
                        if (tmpflow_no.Trim().ToLower() == payinfo.flow_no.Trim().ToLower() &&
                            SIString.TryInt(tmptotal_fee) == payinfo.total_fee)
                        {
                            GLog.WLog("当前传入的flow_no和金额与最后的查询单据匹配");
                            String strMsg = "有一笔未完成的{0}交易，商户单号{1},流水号{2},金额{3},是否继续查询交易状态来完成此单？\r\n"
                                + "是：继续查询交易状态，完成此单（建议）。\r\n"
                                + "否：进行新的{0}交易。";
                            // The amount in the prompt comes from payinfo.total_fee, which the
                            // match above guarantees equals the stored value.
                            strMsg = string.Format(strMsg, GParam._payWayName, tmpOut_trade_no, tmpflow_no, ((decimal)payinfo.total_fee / 100).ToString("N2"));
                            DialogResult df = MU.ShowYNtop(strMsg);
                            GLog.WLog(string.Format("当前对话内容是：\r\n{0} \r\n收银员的选择是：{1}", strMsg, df.ToString()));
                            if (df == DialogResult.Yes)
                            {
                                GLog.WLog("转入查询逻辑");
                                // The stored order number is placed on payinfo before MakeModel,
                                // so the signed request refers to the earlier order instead of a
                                // new one.
                                payinfo.out_trade_no = tmpOut_trade_no;
                                this._copyPay = this.MakeModel();
                                // This form drops TopMost while the modal waiting form is open so
                                // that form can stay in front, and regains it afterwards.
                                this.TopMost = false;
                                FrmWaitWx waitFrm = new FrmWaitWx(this._copyPay, MyTradeType.payquery);
                                waitFrm.TopMost = true;
                                waitFrm.ShowDialog();
                                this.TopMost = true;
                                // A confirmed success records the sale and ends the program;
                                // nothing else on this form is needed.
                                if (waitFrm.trade_status == wxpay_trade_state.SUCCESS)
                                {
                                    //交易成功
                                    _isCancel = false;
                                    EnvExit();
                                    return;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(waitFrm.LabelReturnMsg))
                                    {
                                        lblMessage.Visible = true;
                                        lblMessage.Text = waitFrm.LabelReturnMsg;
                                    }
                                    // If the query was not cancelled by hand, control falls
                                    // through to fill the amount box so the cashier can run a new
                                    // sale.
                                    if (waitFrm.ManualCancel)
                                    {
                                        _isCancel = true;
                                        EnvExit();
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Deleting the mismatched file means the resume prompt is not offered
                            // again for it.
                            GLog.WLog("传入的flow_no和金额与最后的查询单据对不上，准备删除：" + GParam.LastQueryOrderIniFname);
                            File.Delete(GParam.LastQueryOrderIniFname);
                        }
                    }
                    // Shows the sale amount in currency units: a total_fee of 1250 becomes
                    // "12.50".
                    txtAmt.Text = ((decimal)payinfo.total_fee / 100).ToString("N2");
                }
                else
                {
                    //y一些退货数据的录入端
                    txtBarCode.Enabled = false;
                    // Refund amounts are negated so btnOk_Click's refund rule (amount below zero)
                    // holds: a refund_fee of 800 shows as "-8.00".
                    txtAmt.Text = (-((decimal)payinfo.refund_fee / 100)).ToString("N2");
                    this.TopMost = false;
                    // The refund runs straight from Load with null sender and arguments; the
                    // barcode box is disabled because refunds need no payment code.
                    this.btnOk_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // Any failure during load, including a null payinfo or sell_way, ends the
                // application without calling EnvExit, so no result keys are written.
                GLog.WLog("shown:" + ex.Message);
                Application.Exit();
            }
        }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even when a text box has focus.
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Return in the amount box moves on to the barcode box instead of paying; this
                    // is skipped when the barcode box is disabled for refunds.
                    if (txtAmt.Focused && txtBarCode.Enabled)
                    {
                        txtBarCode.Focus();
                        return;
                    }
                    if (isBusy)
                    {
                        return;
                    }
                    this.btnOk_Click(sender, e);
                    // Reached only after btnOk_Click returns, which for a payment is after the
                    // modal waiting form closes.
                    isBusy = false;
                    break;
                case Keys.Escape:
                    this.btnEsc_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Records a cancellation and exits; EnvExit ends the application, so the DialogResult is
        /// not seen by a caller through ShowDialog.
        /// </summary>
        protected virtual void btnEsc_Click(object sender, EventArgs e)
        {
            _isCancel = true;
            this.DialogResult = DialogResult.Cancel;
            EnvExit();
        }
        
        /// <summary>
        /// Validates settings and input, builds a new merchant number, signs a copy of payinfo and
        /// runs the sale or refund; every validation failure shows a message and returns, leaving
        /// isBusy set until the key handler clears it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            isBusy = true;
            lblMessage.Visible = false;
            lblDetail.Visible = false;
            lblCopy.Visible = false;
            // Server address, app id, merchant id and key are checked in that order; only the
            // first missing one is reported.
            if (string.IsNullOrEmpty(payinfo.wxpay_serverip))
            {
                lblMessage.Text = "服务地址未设置，微信付款失败！";
                lblMessage.Visible = true;
                return;
            }
            if (string.IsNullOrEmpty(payinfo.appid))
            {
                lblMessage.Text = "公众号未设置，微信付款失败！";
                lblMessage.Visible = true;
                return;
            }
            if (string.IsNullOrEmpty(payinfo.mch_id))
            {
                lblMessage.Text = "商户ID未设置，微信付款失败！";
                lblMessage.Visible = true;
                return;
            }
            if (string.IsNullOrEmpty(payinfo.key))
            {
                lblMessage.Text = "商户微信账号交易安全校验码未设置，微信付款失败！";
                lblMessage.Visible = true;
                return;
            }
            // Here only "B" counts as a refund; a null or empty sell_way is treated as a sale.
            Boolean bl_sells = true;
            if (!string.IsNullOrEmpty(payinfo.sell_way) && payinfo.sell_way.Trim().ToUpper() == "B")
            {
                bl_sells = false;
            }

            String authcode = txtBarCode.Text.Trim();
            // A payment code is required only for sales.
            if (bl_sells && string.IsNullOrEmpty(authcode))
            {
                lblMessage.Text = "手机条码不能为空！";
                lblMessage.Visible = true;
                txtBarCode.Focus();
                txtBarCode.SelectAll();
                return;
            }
            _returnMoney = SIString.TryDec(txtAmt.Text.Trim());
            // Sales need a positive amount and refunds a negative one, matching how Load fills the
            // amount box.
            if (bl_sells && _returnMoney <= 0)
            {
                lblMessage.Text = "销售微信付款金额不能小于等于0";
                lblMessage.Visible = true;
                txtAmt.Focus();
                txtAmt.SelectAll();
                return;
            }
            if (!bl_sells && _returnMoney >= 0)
            {
                lblMessage.Text = "退货微信付款金额不能大于等于0";
                lblMessage.Visible = true;
                txtAmt.Focus();
                txtAmt.SelectAll();
                return;
            }
            try
            {
                Random ran = new Random();
                // A blank softdog_id is replaced by eight zeros so the merchant number keeps its
                // leading part.
                String pre_flow = payinfo.softdog_id;
                if (String.IsNullOrEmpty(pre_flow) || String.IsNullOrEmpty(pre_flow.Trim()))
                {
                    pre_flow = "00000000";
                }
                //前8+支付方式2+当前流水+随机数=32
                String flow_no = payinfo.flow_no;

                //增加随机数
                String random_str = String.Empty;
                // Appends GParam.RandomNoLen digits, each from ran.Next(9) and so between 0 and 8;
                // with prefix "00000000", branch "001", flow "123" and three digits such as "507",
                // the result is "00000000001123507".
                for (int i = 1; i <= GParam.RandomNoLen; i++)
                {
                    random_str += ran.Next(9);
                }

                //用支付宝的规范，出去24位的商户订单，保留32位的流水
                //输入 8位+3位门店/柜台号+顺序号后3位
                //输出 8位+3位门店/柜台号+8位前缀（序列或者8718代表银联，8329代表微信） +编制序号（随机数0-9循环）8位
                String out_trade_no = pre_flow + payinfo.branch_no + flow_no + random_str;

                // The scanned code is stored on payinfo so MakeModel copies it and EnvExit can
                // write it as auth_code after a successful sale.
                payinfo.auth_code = authcode;//手机付款码
                // A sale gets the new number as out_trade_no; a refund keeps the out_trade_no
                // passed in and uses the new number as out_refund_no.
                if (bl_sells)
                {
                    payinfo.out_trade_no = out_trade_no;//销售流水号
                }
                else
                {
                    payinfo.out_refund_no = out_trade_no;//退货流水号
                }

                // MakeModel must run after the numbers are set, because the signed request
                // includes payinfo.out_trade_no.
                this._copyPay = this.MakeModel();
                //就等待交易完成吧
                if (bl_sells)
                {
                    BarCodePay(payinfo, this._copyPay);
                }
                else
                {
                    BarCodeReturn(payinfo, this._copyPay);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the form stays open for another attempt.
                GLog.WLog("btnok:" + ex.Message);
            }
        }

        /// <summary>
        /// 执行条码支付
        /// </summary>
        /// <param name="payinfo"></param>
        /// <param name="copyPay"></param>
        public void BarCodePay(WxPayInfo payinfo, WxPayInfo copyPay)
        {
            try
            {
                GLog.WLog("交易开始，商户单号：" + payinfo.out_trade_no);
                GLog.WLog("手机条码：" + payinfo.auth_code);
                // Hands _copyPay to a pay-mode waiting form and reacts to its final trade_status.
                this.TopMost = false;
                FrmWaitWx waitFrm = new FrmWaitWx(this._copyPay, MyTradeType.pay);
                waitFrm.TopMost = true;
                waitFrm.ShowDialog();
                this.TopMost = true;
                if (waitFrm.trade_status == wxpay_trade_state.SUCCESS)
                {
                    //交易成功

                    _isCancel = false;
                    EnvExit();
                    return;
                }
                else
                {
                    // For NOTPAY or PAYERROR the barcode box is cleared and focused so the
                    // customer can show a fresh code; other non-success states keep the old code.
                    if (waitFrm.trade_status == wxpay_trade_state.NOTPAY
                        || waitFrm.trade_status == wxpay_trade_state.PAYERROR)
                    {
                        this.txtBarCode.Text = string.Empty;
                        this.txtBarCode.Focus();
                    }
                    if (!string.IsNullOrEmpty(waitFrm.LabelReturnMsg))
                    {
                        lblMessage.Visible = true;
                        lblMessage.Text = waitFrm.LabelReturnMsg;
                    }
                    // A manual cancel ends the program as cancelled; otherwise the form stays open
                    // with the returned message.
                    if (waitFrm.ManualCancel)
                    {
                        _isCancel = true;
                        EnvExit();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                GLog.WLog("barcodepay:" + ex.Message);
            }
        }

        /// <summary>
        /// 执行退货
        /// </summary>
        /// <param name="payinfo"></param>
        /// <param name="copyPay"></param>
        public void BarCodeReturn(WxPayInfo payinfo, WxPayInfo copyPay)
        {
            try
            {
                GLog.WLog("退款开始，商户单号：" + payinfo.out_trade_no + " 商户退款单号：" + payinfo.out_refund_no);
                this.TopMost = false;
                // Runs the refund through a refund-mode waiting form and judges the result by
                // refund_status.
                FrmWaitWx waitFrm = new FrmWaitWx(this._copyPay,MyTradeType.refund);
                waitFrm.TopMost = true;
                waitFrm.ShowDialog();
                this.TopMost = true;
                // Only this status counts as a successful refund and records flag "1".
                if (waitFrm.refund_status == wxpay_refund_status.SUCCES)
                {
                    //交易成功

                    _isCancel = false;
                    EnvExit();
                    return ;
                }
                else
                {
                    if (!string.IsNullOrEmpty(waitFrm.LabelReturnMsg))
                    {
                        lblMessage.Visible = true;
                        lblMessage.Text = waitFrm.LabelReturnMsg;
                        // The message is also shown in a top-most box, since the form exits right
                        // after.
                        MU.ShowOK_top(waitFrm.LabelReturnMsg);
                    }
                    if (waitFrm.ManualCancel)
                    {
                        _isCancel = true;
                        EnvExit();
                        return ;
                    }
                }
                //用户不能手动操作,用下面参数直接退出
                _isCancel = true;
                // A refund that neither succeeded nor was cancelled by hand still ends the program
                // with _isCancel true.
                EnvExit();
            }
            catch (Exception ex)
            {
                GLog.WLog("BarCodeReturn:" + ex.Message);
            }
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void FrmMain_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The picture acts as the cancel button, with the same effect as Escape.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.btnEsc_Click(sender, e);
        }

        /// <summary>
        /// 最终退出信息
        /// </summary>
        public static void EnvExit()
        {
            // The inner catch reports write failures, and the outer finally makes the application
            // exit whether or not the result file was written.
            try
            {
                try
                {
                    if (File.Exists(GParam.ResultIniFullName))
                    {
                        GLog.WLog("EnvExit,存在文件：" + GParam.ResultIniFullName);
                        // Clears attributes such as read-only so the INI writes below can succeed.
                        File.SetAttributes(GParam.ResultIniFullName, FileAttributes.Normal);
                    }
                    //先写入时间检查参数，用于结束后的判断。
                    String checkTime = DateTime.Now.ToString("HHmmssfff");
                    GLog.WLog("生成的checkTime：" + checkTime);
                    SIIniFile.SetLocalSysParam(GParam.IniSectionName, "checkTime", checkTime, GParam.ResultIniFullName);

                    //检验一下写入到文件和读取出来的是否是一致的
                    GLog.WLog("检验写入内容和读取出来的是否一致");
                    String check_check_time =
                        SIIniFile.GetLocalSysParam(GParam.IniSectionName, "checkTime", "", GParam.ResultIniFullName);
                    GLog.WLog("读取出来的checkTime：" + check_check_time);
                    // A mismatch only warns; the remaining keys are still attempted.
                    if (checkTime != check_check_time)
                    {
                        String strCheck = "写入的时间点:" + checkTime + "和读出来的时间点：" + check_check_time + "不一致." +
                                          "可能文件是只读的，请手动删除文件：" +
                                          GParam.ResultIniFullName;
                        GLog.WLog(strCheck);
                        MU.ShowOK_top(strCheck);
                    }

                    // wxpay_tradeflag is "0" for cancelled or failed and "1" for success; the
                    // detail keys below are written only on success.
                    if (_isCancel)
                    {
                        SIIniFile.SetLocalSysParam("Wxpay", "wxpay_tradeflag", "0", GParam.ResultIniFullName);
                    }
                    else
                    {
                        SIIniFile.SetLocalSysParam("Wxpay", "wxpay_tradeflag", "1", GParam.ResultIniFullName);
                        // Sales write the payment code and any transaction id and QR url; every
                        // other sell_way, including an empty one, writes the refund keys.
                        if (!string.IsNullOrEmpty(payinfo.sell_way) && payinfo.sell_way.Trim().ToUpper() == "A")
                        {
                            SIIniFile.SetLocalSysParam("Wxpay", "auth_code", payinfo.auth_code, GParam.ResultIniFullName);
                            if (!string.IsNullOrEmpty(_transaction_id))
                            {
                                SIIniFile.SetLocalSysParam("Wxpay", "transaction_id", _transaction_id,
                                                           GParam.ResultIniFullName);
                            }
                            if (!string.IsNullOrEmpty(_code_url))
                            {
                                SIIniFile.SetLocalSysParam("Wxpay", "code_url", _code_url, GParam.ResultIniFullName);
                            }
                        }
                        else
                        {
                            SIIniFile.SetLocalSysParam("Wxpay", "out_refund_no", payinfo.out_refund_no,
                                                       GParam.ResultIniFullName);
                            if (!string.IsNullOrEmpty(_refund_id))
                            {
                                SIIniFile.SetLocalSysParam("Wxpay", "refund_id", _refund_id, GParam.ResultIniFullName);
                            }
                        }
                    }
                    // Written whenever present, whatever the flag, so the caller can look the
                    // order up after a failure.
                    if (!string.IsNullOrEmpty(payinfo.out_trade_no))
                    {
                        SIIniFile.SetLocalSysParam("Wxpay", "out_trade_no", payinfo.out_trade_no, GParam.ResultIniFullName);
                    }
                    GLog.WLog("EnvExit,准备退出程序");
                }
                catch (Exception ex)
                {
                    string strMsg = "EnvExit时异常：" + ex.Message + "请手动删除文件：" + GParam.ResultIniFullName;
                    GLog.WLog(strMsg);
                    MU.ShowOK_top(strMsg);
                }
            }
            finally
            {
                // Ends the whole application, not just this form.
                Application.Exit();
            }
        }

        /// <summary>
        /// Creates a QR-code order on the server, optionally saves the code image, shows it to the
        /// customer and polls its status, then always ends in EnvExit except when an exception in
        /// the final steps is caught below.
        /// </summary>
        public void ScanBarCodePay()
        {
            try
            {
                #region 创建生成本系统的交易号
                Random ran = new Random();
                String pre_flow = payinfo.softdog_id;
                if (String.IsNullOrEmpty(pre_flow) || String.IsNullOrEmpty(pre_flow.Trim()))
                {
                    pre_flow = "00000000";
                }
                //前8+支付方式2+当前流水+随机数=32
                String flow_no = payinfo.flow_no;

                //增加随机数
                String random_str = String.Empty;
                for (int i = 1; i <= GParam.RandomNoLen; i++)
                {
                    random_str += ran.Next(9);
                }

                //两支付宝的规范
                String out_trade_no = pre_flow + payinfo.branch_no + flow_no + random_str;
                #endregion
                payinfo.out_trade_no = out_trade_no;
                // An empty notify_url is given a placeholder so the order request has a value.
                if (String.IsNullOrEmpty(payinfo.notify_url))
                {
                    payinfo.notify_url = "baidu.com";
                }
                // Signed after out_trade_no is set so the signature covers the new order number.
                WxPayInfo mPayInfo = MakeModel();
                String code_url = String.Empty;
                WebClient wc = new WebClient();
                wc.Headers["Content-Type"] = "application/json";
                wc.Encoding = Encoding.UTF8;
                String data_pay = JsonConvert.SerializeObject(mPayInfo);
                String wxpay_serverip = payinfo.wxpay_serverip;
                GLog.WLog("创建扫码支付");
                // The server is addressed by payinfo.wxpay_serverip on fixed port 18916 over plain
                // HTTP; the JSON reply is stored in code_url before parsing.
                code_url = wc.UploadString("http://" + wxpay_serverip + ":18916/wxpay/unifiedorder", "POST", data_pay);
                GLog.WLog("创建扫码支付END:" + code_url);
                WxPayReturnInfo mW = null;
                try
                {
                    // An unreadable reply is reported together with the raw text and ends the
                    // program with the current _isCancel value.
                    mW = JsonConvert.DeserializeObject<WxPayReturnInfo>(code_url);
                }
                catch (Exception eex)
                {
                    String strMesg = "支付失败:无法接收服务器消息。" + eex.Message;
                    if (!String.IsNullOrEmpty(code_url))
                    {
                        strMesg = strMesg + "RST:" + code_url;
                    }
                    lblMessage.Text = strMesg;
                    GLog.WLog(lblMessage.Text);
                    EnvExit();
                    return;
                }
                if (mW != null)
                {
                    // Both return_code and result_code must be "SUCCESS"; return_code failures
                    // also pop a message box, result_code failures only log.
                    if (!string.IsNullOrEmpty(mW.return_code) && mW.return_code.Trim().ToUpper() == "SUCCESS")
                    {
                        if (!string.IsNullOrEmpty(mW.result_code) && mW.result_code.Trim().ToUpper() == "SUCCESS")
                        {
                            _code_url = mW.code_url;

                            //开始生成二维码
                            String tmpqrcodefile = String.Empty;
                            // With gen_qrcode_img "1", the url is encoded as a version 8 QR code
                            // at scale 4 with error correction M and saved as JPEG under
                            // wx_qrcode, named by the order number.
                            if (GParam.gen_qrcode_img == "1")
                            {
                                QRCodeEncoder qrCodeEncoder = new QRCodeEncoder
                                {
                                    QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
                                    QRCodeScale = 4,
                                    QRCodeVersion = 8,
                                    QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M
                                };
                                Image image = qrCodeEncoder.Encode(mW.code_url);
                                //qrcode图片文件名称，不带路径
                                string qrcode_file = payinfo.out_trade_no + ".jpg";
                                //二维码保存的目录
                                string qrcode_dir = Path.Combine(Application.StartupPath, "wx_qrcode");
                                try
                                {
                                    // A failure to create the folder is ignored; the file stream
                                    // below then raises it and the outer catch handles it.
                                    if (!Directory.Exists(qrcode_dir))
                                    {
                                        Directory.CreateDirectory(qrcode_dir);
                                    }
                                }
                                catch
                                {
                                }
                                //二维码的完整路径和名称
                                tmpqrcodefile = Path.Combine(qrcode_dir, qrcode_file);
                                //创建二维码的文件流
                                FileStream fs = new FileStream(tmpqrcodefile, FileMode.OpenOrCreate, FileAccess.Write);
                                image.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                                fs.Close();
                                image.Dispose();
                            }

                            // Interface type 2 has no screen: success is recorded as soon as the
                            // order is created, without waiting for the customer to pay.
                            if (GParam.interface_type == 2)
                            {
                                //无界面
                                _isCancel = false;
                                EnvExit();
                                return;
                            }
                            
                            //获得屏幕宽度
                            int swidth = SystemInformation.PrimaryMonitorSize.Width;  //得到屏幕宽度
                            int sheight = SystemInformation.PrimaryMonitorSize.Height; //得到屏幕高度
                            FrmCusScanBarcode fcsb = new FrmCusScanBarcode(tmpqrcodefile);
                            fcsb.StartPosition = FormStartPosition.Manual;
                            // The code window is placed a third of the way into the screen and the
                            // waiting form directly to its right.
                            fcsb.Location = new Point(swidth / 3, sheight / 3);
                            fcsb.Show();
                            fcsb.TopLevel = true;
                            FrmWaitWx wxs = new FrmWaitWx(mPayInfo, MyTradeType.payquery);
                            wxs.StartPosition = FormStartPosition.Manual;
                            wxs.Location = new Point(fcsb.Location.X + fcsb.Size.Width, fcsb.Location.Y);
                            // The waiting form polls the order in query mode; closing it also
                            // closes the code window.
                            wxs.ShowDialog();
                            fcsb.Close();
                            // Only SUCCESS marks the transaction as completed; every other final
                            // state is recorded as cancelled.
                            if (wxs.trade_status.Equals(wxpay_trade_state.SUCCESS))
                            {
                                _isCancel = false;
                            }
                            else
                            {
                                _isCancel = true;
                            }
                        }
                        else
                        {
                            lblMessage.Text = "支付失败:" + mW.err_code + " " + mW.err_code_des;
                            GLog.WLog(lblMessage.Text);
                        }
                    }
                    else
                    {
                        lblMessage.Text = "支付失败:" + mW.return_msg;
                        GLog.WLog(lblMessage.Text);
                        MU.ShowOK_top(lblMessage.Text);
                    }
                }
                else
                {
                    //失败或者超时

                    lblMessage.Text = "支付失败:未能连接到服务。";
                    GLog.WLog(lblMessage.Text);
                }

                // Reached after both success and failure branches, so the result file always
                // reflects this order.
                EnvExit();
            }
            catch (Exception ex)
            {
                // Network and file errors end up here and also finish through EnvExit.
                lblMessage.Text = "支付失败" + ex.Message;
                GLog.WLog(lblMessage.Text);
                EnvExit();
            }
        }

        /// <summary>
        /// Returns a shallow copy of payinfo carrying a version string and an encrypted
        /// request_data built from the secret fields, with those fields then blanked on the copy
        /// only.
        /// </summary>
        public WxPayInfo MakeModel()
        {
            Random ran = new Random();
            //增加随机数去打乱数据
            String random_str = String.Empty;
            int random_len = 32;
            for (int i = 1; i <= random_len; i++)
            {
                // Builds a 32-digit nonce, each digit from 0 to 8, stored on payinfo before
                // copying so both share it.
                random_str += ran.Next(9);
            }
            payinfo.nonce_str = random_str;
            WxPayInfo tmp = payinfo.ShallowCopy();
            StringBuilder ssb = new StringBuilder(2048);//存储加密时的版本号
            //url注意事项：
            //1.如果是http协议，是否有端口号，以冒号':'分割
            //2.是否是https协议，如果是则url格式是https://
            //3.域名形式或是IP形式（ip地址则格式为：192.168.40.95）
            String sh = "\n";
            // Joins the secret fields with newlines; with app id A, merchant M, empty
            // sub-merchant, key K, order O and total_fee 1250 it is "A\nM\n\nK\nO\n1250".
            String reqSrc = payinfo.appid + sh
                + payinfo.mch_id + sh
                + payinfo.sub_mch_id + sh
                + payinfo.key + sh
                + payinfo.out_trade_no + sh
                + payinfo.total_fee.ToString();
            //获取是否自定义密文字符串，如果没有则使用默认加密
            if (File.Exists(GParam.InputTXTFullName))
            {
                int len = 2048;
                StringBuilder sss = new StringBuilder(len);
                RsaHelper.LibDataDecrypt(GParam.InputTXTcontent, sss, len);
                RsaHelper.LibVersion2(ssb, 2000);
                tmp.version = ssb.ToString();
                RsaHelper.LibEncrypt(reqSrc, ssb, 2000);
                // An empty cipher text is reported and a copy is returned with the secret fields
                // blanked, without assigning request_data.
                if (string.IsNullOrEmpty(ssb.ToString()))
                {
                    MU.ShowOK_top("参数为空。(MakeModel)");
                    tmp.appid = "";
                    tmp.mch_id = "";
                    tmp.sub_mch_id = "";
                    tmp.key = "";
                    tmp.out_trade_no = "";
                    tmp.total_fee = 0;
                    return tmp;
                }
            }
            else
            {
                RsaHelper.LibVersion(ssb, 2048);
                tmp.version = ssb.ToString();
                RsaHelper.RsaEncrypt(reqSrc, ssb, 2048);
            }

            // Assigning empty strings to the copy leaves payinfo's own values untouched, so later
            // calls can sign again.
            tmp.request_data = ssb.ToString();
            //安全性，不发往远程服务器
            tmp.appid = "";
            tmp.mch_id = "";
            tmp.sub_mch_id = "";
            tmp.key = "";
            tmp.out_trade_no = "";
            tmp.total_fee = 0;
            return tmp;
        }


        /// <summary>
        /// 查看详细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the stored detail text only when there is some, and then offers copying it.
            if (!string.IsNullOrEmpty(reqExStr))
            {
                lblMessage.Text = reqExStr;
                lblCopy.Visible = true;
            }
        }

        private void lblMessage_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects all text in the read-only message box so it can be copied.
            if (e.KeyCode == Keys.A && e.Control)
            {
                lblMessage.SelectAll();
            }
        }

        /// <summary>
        /// 复制内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblCopy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!string.IsNullOrEmpty(reqExStr))
            {
                // Puts the detail text on the clipboard and confirms with a message box.
                Clipboard.SetDataObject(reqExStr);
                MessageBox.Show("已复制到剪切板。");
            }
        }

        /// <summary>
        /// Asks the server to reverse the current order; only a double "SUCCESS" reply records
        /// success and exits, any other reply leaves the form open.
        /// </summary>
        public void TransCancel()
        {

            WxPayInfo copyPay = MakeModel();
            WxPayReturnInfo wpri = CancelCore(copyPay);
            if (wpri != null)
            {
                if (!string.IsNullOrEmpty(wpri.return_code) && wpri.return_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(wpri.result_code) && wpri.result_code.Trim().ToUpper() == "SUCCESS")
                    {
                        _isCancel = false;
                        EnvExit();
                    }
                }
            }
        }

        /// <summary>
        /// Posts the signed copy to the reverse endpoint and parses the reply; exceptions from the
        /// request or parsing reach the caller.
        /// </summary>
        public WxPayReturnInfo CancelCore(WxPayInfo copyPay)
        {
            WebClient wc = new WebClient();
            wc.Headers["Content-Type"] = "application/json";
            wc.Encoding = Encoding.UTF8;
            String data_pay = JsonConvert.SerializeObject(copyPay);
            String wxpay_serverip = payinfo.wxpay_serverip;
            GLog.WLog("撤销交易开始");
            String reset = wc.UploadString("http://" + wxpay_serverip + ":18916/wxpay/reverse", "POST", data_pay);
            GLog.WLog("撤销交易结束：" + reset);
            WxPayReturnInfo wpri = JsonConvert.DeserializeObject<WxPayReturnInfo>(reset);
            return wpri;
        }

        /// <summary>
        /// 直接一次查询
        /// </summary>
        private void CreateQuery()
        {
            // Runs one status query through the waiting form's QueryCore without showing the form.
            WxPayInfo copyPay = MakeModel();
            FrmWaitWx wwpay = new FrmWaitWx(copyPay, MyTradeType.payquery);
            wpriQuery = wwpay.QueryCore();
        }

        public static String GetAppVer()
        {
            String appver = "1.0.0.0";
            try
            {
                object[] objs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (objs.Length > 0)
                {
                    appver = ((AssemblyFileVersionAttribute)objs[0]).Version;
                }
            }
            catch
            {
            }
            return appver;
        }

        /// <summary>
        /// Builds a merchant order number the same way btnOk_Click and ScanBarCodePay do, but
        /// returns it without storing it on payinfo.
        /// </summary>
        public String MakeOutTradeNo()
        {
            Random ran = new Random();
            String pre_flow = payinfo.softdog_id;
            if (String.IsNullOrEmpty(pre_flow) || String.IsNullOrEmpty(pre_flow.Trim()))
            {
                pre_flow = "00000000";
            }
            //前8+支付方式2+当前流水+随机数=32
            String flow_no = payinfo.flow_no;

            //增加随机数
            String random_str = String.Empty;
            // Each appended digit comes from ran.Next(9), so it ranges from 0 to 8;
            // GParam.RandomNoLen sets how many.
            for (int i = 1; i <= GParam.RandomNoLen; i++)
            {
                random_str += ran.Next(9);
            }

            //用支付宝的规范，出去24位的商户订单，保留32位的流水
            //输入 8位+3位门店/柜台号+顺序号后3位+3随机
            //输出 8位+3位门店/柜台号+8位前缀（序列或者8718代表银联，8329代表微信） +编制序号（随机数0-9循环）8位
            String out_trade_no = pre_flow + payinfo.branch_no + flow_no + random_str;
            return out_trade_no;
        }
    }
}
