/*
 * A store reconciliation window. The user picks a start and end time, and F1 or the search button
 * sends them with the shop id to Business.QueryPosAccountCheck. A reply with resultCode "200" is
 * rendered as a text statement in a label inside the scrolling panel. The reply is kept in the ret
 * field, and printing (F2) rebuilds a receipt-shaped version of the same statement from it, so
 * printing does nothing unless the last stored reply has resultCode "200". Amounts arrive in
 * hundredths and are divided by 100, and rows typed "total" are shown before the other rows of
 * each list.
 */
namespace GarroZo.MelnoRo
{
    using GarroZo.Command;
    using GarroZo.Global;
    using GarroZo.Model.Pay;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class CheckMoney : Form
    {
        private IContainer components;
        /// <summary>
        /// Message ids for normal and system key presses. ProcessCmdKey only intercepts these two
        /// kinds, which lets F1 and F2 work while another control on the form holds focus.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 260;
        private Button btnPrint;
        private Button btnSearch;
        private DateTimePicker dtEnd;
        private DateTimePicker dtStart;
        private Label label1;
        private Label label2;
        private Label label6;
        private Label lbClose;
        private Panel panel2;
        private Panel plMain;
        /// <summary>
        /// Holds the last search reply. It starts as an empty object, every search replaces it
        /// whether it succeeded or failed, and printing reads it.
        /// </summary>
        private ShopCheckMoneyRet ret = new ShopCheckMoneyRet();
        /// <summary>
        /// Shop id supplied by the caller and sent unchanged with every query.
        /// </summary>
        private string _shopUniqueId = string.Empty;

        public CheckMoney(string shopUniqueId)
        {
            this._shopUniqueId = shopUniqueId;
            this.InitializeComponent();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool handled = false;
            // A handled key returns true so the base class never sees it. Other key presses go to
            // the base class, and any other message returns false without calling the base.
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                handled = this.ProcessKey(keyData);
                if (!handled)
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the key's name, so only a bare F1 or F2 matches. With a modifier held, ToString
        /// yields text such as "F1, Shift", which falls through and returns false.
        /// </summary>
        private bool ProcessKey(Keys keyData)
        {
            if (keyData.ToString() == "F1")
            {
                this.btnSearch_Click(null, null);
                return true;
            }
            if (keyData.ToString() == "F2")
            {
                this.btnPrint_Click(null, null);
                return true;
            }
            return false;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The box offers only an OK button, so it acts as a notice before printing.
            if (MessageBox.Show("确认打印", "", MessageBoxButtons.OK) == DialogResult.OK)
            {
                StringBuilder sb;
                // A failed or absent search leaves ret without code "200", and nothing is printed.
                if (this.ret.resultCode == "200")
                {
                    string qy = string.Empty;
                    // A PirnterPaper value of "0" selects the wider separator and column header.
                    // Any other value, including a different string, uses the narrower ones.
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")
                        qy = "--------------------------------------\n";
                    else
                        qy = "----------------------------\n";
                    sb = new StringBuilder();
                    sb.Append("餐易支付对账单\n");
                    sb.Append(qy);
                    // Shop name and period come from the request echoed in the reply, not from the
                    // pickers. The printout therefore matches the search that produced ret even if
                    // the pickers have changed since.
                    sb.Append("门店|" + this.ret.basePlatformResponseData.baseMapResponse.request.fShopName + "\n");
                    sb.Append("对账开始时间|" + CommonMethod.changeDate(this.ret.basePlatformResponseData.baseMapResponse.request.fStartTime) + "\n");
                    sb.Append("对账结束时间|" + CommonMethod.changeDate(this.ret.basePlatformResponseData.baseMapResponse.request.fEndTime) + "\n");
                    sb.Append(qy);
                    sb.Append("【菜品销售-云尚支付】\n");
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")
                        sb.Append("支付方式        订单数          金额(元)\n");
                    else
                        sb.Append("支付方式    订单数    金额(元)\n");
                    // A null list skips the rows but keeps the header. The first entry typed
                    // "total" is printed first, and the loop then prints every other entry in list
                    // order. Cells are separated by "|" instead of padding.
                    if (this.ret.basePlatformResponseData.baseMapResponse.payment != null)
                    {
                        if (this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total") != null)
                        {
                            // Fees are in hundredths. For example, fFee "12345" converts to
                            // 12345.0, divides to 123.45 and formats as "123.45", while a fee of 5
                            // prints "0.05".
                            sb.Append(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fPayName + ":|" + this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fOrderCount + "|" + (Convert.ToDouble(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fFee) / 100.0).ToString("0.00") + "\n");
                        }
                        foreach (ShopCheckMoneypayment pay in this.ret.basePlatformResponseData.baseMapResponse.payment)
                        {
                            if (pay.fPayType != "total")
                            {
                                sb.Append(pay.fPayName + ":|" + pay.fOrderCount + "|" + (Convert.ToDouble(pay.fFee) / 100.0).ToString("0.00") + "\n");
                            }
                        }
                    }
                    sb.Append(qy);
                    sb.Append("卡券核销\n");
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")
                        sb.Append("支付方式        订单数          金额(元)\n");
                    else
                        sb.Append("支付方式    订单数    金额(元)\n");
                    // Verification rows use fPayMoney for the amount where payment rows use fFee.
                    // Otherwise the total-first ordering is the same.
                    if (this.ret.basePlatformResponseData.baseMapResponse.verification != null)
                    {
                        if (this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total") != null)
                        {
                            sb.Append(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fPayName + ":|" + this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fOrderCount + "|" + (Convert.ToDouble(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fPayMoney) / 100.0).ToString("0.00") + "\n");
                        }
                        foreach (ShopCheckMoneyverification ver in this.ret.basePlatformResponseData.baseMapResponse.verification)
                        {
                            if (ver.fPayType != "total")
                            {
                                sb.Append(ver.fPayName + ":|" + ver.fOrderCount + "|" + (Convert.ToDouble(ver.fPayMoney) / 100.0).ToString("0.00") + "\n");
                            }
                        }
                    }

                    // A PrinterName of "Evo" drives the printer through CommonMethod in the fixed
                    // order open, add text, print, close. Any other name passes the same text to
                    // CurrentPrint.
                    if (GlobalResource.UserConfig["PrinterName"] == "Evo")
                    {
                        CommonMethod.P_OpenPrint();
                        CommonMethod.P_PrintText(sb.ToString());
                        CommonMethod.P_BeginPrint();
                        CommonMethod.P_ClosePrint();
                    }
                    else
                    {
                        CommonMethod.CurrentPrint(sb.ToString());
                    }

                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            string fStartTime = this.dtStart.Value.ToString("yyyyMMdd");
            string fEndTime = this.dtEnd.Value.ToString("yyyyMMdd");
            Business business = new Business();
            ShopCheckMoneyrequest mobiRuretail = new ShopCheckMoneyrequest();
            // The comparison includes the time of day. Equal start and end values pass, and a
            // reversed range shows a message without querying or clearing the panel.
            if (this.dtStart.Value > this.dtEnd.Value)
            {
                MessageBox.Show("开始时间不应大于结束时间");
            }
            else
            {


                // The panel is cleared before the query, so a failed search leaves it empty
                // instead of showing the previous statement.
                this.plMain.Controls.Clear();
                // The request carries times to the minute as 12-digit yyyyMMddHHmm strings,
                // matching the pickers' yyyy-MM-dd HH:mm display.
                mobiRuretail.fStartTime = this.dtStart.Value.ToString("yyyyMMddHHmm");
                mobiRuretail.fEndTime = this.dtEnd.Value.ToString("yyyyMMddHHmm");
                mobiRuretail.shopUniqueId = this._shopUniqueId;
                // ret is overwritten whatever the outcome, so after a failed search printing also
                // does nothing until a later search succeeds.
                this.ret = business.QueryPosAccountCheck(mobiRuretail);
                if (this.ret.resultCode == "200")
                {
                    // The label sizes itself to the whole statement, and the panel's AutoScroll
                    // lets a long statement scroll. Clicking the label hands focus back to the
                    // panel.
                    Label lb1 = new Label();
                    lb1.Font = new Font("宋体", 10f);
                    lb1.Location = new Point(0x31, 40);
                    lb1.AutoSize = true;
                    lb1.Click += new EventHandler(this.lb1_Click);
                    StringBuilder sb = new StringBuilder();
                    sb.Append("餐易支付对账单");
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("-------------------------------------------------------------"); sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("门店：" + this.ret.basePlatformResponseData.baseMapResponse.request.fShopName);
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("对账开始时间：" + CommonMethod.changeDate(this.ret.basePlatformResponseData.baseMapResponse.request.fStartTime));
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("对账结束时间：" + CommonMethod.changeDate(this.ret.basePlatformResponseData.baseMapResponse.request.fEndTime));
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("-------------------------------------------------------------"); sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("【菜品销售-云尚支付】");
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("支付方式          订单数      金额(元)     ");
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    if (this.ret.basePlatformResponseData.baseMapResponse.payment != null)
                    {
                        if (this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total") != null)
                        {
                            // Each cell is followed by CommonMethod.GetSpace of that cell's text
                            // and a width: 20 for the name with its colon, 11 for the count. This
                            // is the on-screen counterpart of the "|" separators in the printout.
                            // The amount uses the same divide-by-100, two-decimal format as
                            // printing.
                            sb.Append(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fPayName + ":" + CommonMethod.GetSpace(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fPayName + ":", 20) + this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fOrderCount + CommonMethod.GetSpace(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fOrderCount.ToString(), 11) + (Convert.ToDouble(this.ret.basePlatformResponseData.baseMapResponse.payment.Find((ShopCheckMoneypayment p) => p.fPayType == "total").fFee) / 100.0).ToString("0.00"));
                            sb.Append(Environment.NewLine + Environment.NewLine);
                        }
                        // The total row has already been written above, so this loop skips every
                        // entry typed "total" and keeps list order for the rest.
                        foreach (ShopCheckMoneypayment fl in this.ret.basePlatformResponseData.baseMapResponse.payment)
                        {
                            if (fl.fPayType != "total")
                            {
                                sb.Append(fl.fPayName + ":" + CommonMethod.GetSpace(fl.fPayName + ":", 20) + fl.fOrderCount + CommonMethod.GetSpace(fl.fOrderCount.ToString(), 11) + (Convert.ToDouble(fl.fFee) / 100.0).ToString("0.00"));
                                sb.Append(Environment.NewLine + Environment.NewLine);
                            }
                        }
                    }
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("-------------------------------------------------------------"); sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("【核销卡券】");
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    sb.Append("支付方式          订单数      金额(元)     ");
                    sb.Append(Environment.NewLine + Environment.NewLine);
                    // The verification block mirrors the payment block but reads fPayMoney. A null
                    // list leaves only its heading and column header.
                    if (this.ret.basePlatformResponseData.baseMapResponse.verification != null)
                    {
                        if (this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total") != null)
                        {
                            sb.Append(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fPayName + ":" + CommonMethod.GetSpace(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fPayName + ":", 20) + this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fOrderCount + CommonMethod.GetSpace(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fOrderCount.ToString(), 11) + (Convert.ToDouble(this.ret.basePlatformResponseData.baseMapResponse.verification.Find((ShopCheckMoneyverification p) => p.fPayType == "total").fPayMoney) / 100.0).ToString("0.00"));
                            sb.Append(Environment.NewLine + Environment.NewLine);
                        }
                        foreach (ShopCheckMoneyverification fm in this.ret.basePlatformResponseData.baseMapResponse.verification)
                        {
                            if (fm.fPayType != "total")
                            {
                                sb.Append(fm.fPayName + ":" + CommonMethod.GetSpace(fm.fPayName + ":", 20) + fm.fOrderCount + CommonMethod.GetSpace(fm.fOrderCount.ToString(), 11) + (Convert.ToDouble(fm.fPayMoney) / 100.0).ToString("0.00"));
                                sb.Append(Environment.NewLine + Environment.NewLine);
                            }
                        }
                    }
                    lb1.Text = sb.ToString();
                    this.plMain.Controls.Add(lb1);
                }
                else
                {
                    // On failure the reply's resultMsg is shown and the panel stays empty.
                    MessageBox.Show(this.ret.resultMsg);
                }
                // Focus moves to the result panel after every search, successful or not.
                this.plMain.Select();
            }
        }

        /// <summary>
        /// The start picker is set to today at midnight, while the end picker keeps its
        /// creation-time default. The initial range therefore runs from the start of today to the
        /// moment the window opened.
        /// </summary>
        private void CheckMoney_Load(object sender, EventArgs e)
        {
            this.dtStart.Value = DateTime.Today;
            this.plMain.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the borderless layout. The two pickers use a custom yyyy-MM-dd HH:mm format with
        /// up/down spinners so the time can be set, and lbClose's "×" stands in for the missing
        /// title bar's close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.dtEnd = new DateTimePicker();
            this.btnPrint = new Button();
            this.dtStart = new DateTimePicker();
            this.label1 = new Label();
            this.plMain = new Panel();
            this.btnSearch = new Button();
            this.panel2 = new Panel();
            this.lbClose = new Label();
            this.label6 = new Label();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.label2.Anchor = AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 10f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label2.Location = new Point(0xf2, 60);
            this.label2.Name = "label2";
            this.label2.Size = new Size(14, 14);
            this.label2.TabIndex = 15;
            this.label2.Text = "-";
            this.dtEnd.Anchor = AnchorStyles.Top;
            this.dtEnd.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtEnd.Format = DateTimePickerFormat.Custom;
            this.dtEnd.Location = new Point(270, 0x37);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.ShowUpDown = true;
            this.dtEnd.Size = new Size(0x7a, 0x15);
            this.dtEnd.TabIndex = 14;
            this.btnPrint.Anchor = AnchorStyles.Top;
            this.btnPrint.BackColor = Color.FromArgb(0xf4, 0xf4, 0xf4);
            this.btnPrint.Cursor = Cursors.Hand;
            this.btnPrint.FlatStyle = FlatStyle.Flat;
            this.btnPrint.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.btnPrint.ForeColor = Color.FromArgb(0xff, 0x88, 0x15);
            this.btnPrint.Location = new Point(0x23f, 0x2a);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(0x67, 0x2f);
            this.btnPrint.TabIndex = 12;
            this.btnPrint.Text = "打印(F2)";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.dtStart.Anchor = AnchorStyles.Top;
            this.dtStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtStart.Format = DateTimePickerFormat.Custom;
            this.dtStart.Location = new Point(0x72, 0x37);
            this.dtStart.Name = "dtStart";
            this.dtStart.ShowUpDown = true;
            this.dtStart.Size = new Size(0x7a, 0x15);
            this.dtStart.TabIndex = 9;
            this.label1.Anchor = AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 10f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label1.Location = new Point(0x21, 60);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x3f, 14);
            this.label1.TabIndex = 10;
            this.label1.Text = "对账时间";
            this.plMain.Anchor = AnchorStyles.None;
            this.plMain.AutoScroll = true;
            this.plMain.Location = new Point(0x74, 0x5f);
            this.plMain.Name = "plMain";
            this.plMain.Size = new Size(0x248, 0x1db);
            this.plMain.TabIndex = 8;
            this.plMain.Click += new EventHandler(this.plMain_Click);
            this.btnSearch.Anchor = AnchorStyles.Top;
            this.btnSearch.BackColor = Color.FromArgb(0xf4, 0xf4, 0xf4);
            this.btnSearch.Cursor = Cursors.Hand;
            this.btnSearch.FlatStyle = FlatStyle.Flat;
            this.btnSearch.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.btnSearch.ForeColor = Color.FromArgb(0xff, 0x88, 0x15);
            this.btnSearch.Location = new Point(0x1ac, 0x2a);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(0x67, 0x2f);
            this.btnSearch.TabIndex = 0x10;
            this.btnSearch.Text = "查询(F1)";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = Color.DarkGray;
            this.panel2.Controls.Add(this.lbClose);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Location = new Point(5, 1);
            this.panel2.Margin = new Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(780, 0x24);
            this.panel2.TabIndex = 0x13b;
            this.lbClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbClose.AutoSize = true;
            this.lbClose.Cursor = Cursors.Hand;
            this.lbClose.FlatStyle = FlatStyle.Flat;
            this.lbClose.Font = new Font("宋体", 20f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbClose.ForeColor = SystemColors.Desktop;
            this.lbClose.Location = new Point(0x2e2, 6);
            this.lbClose.Margin = new Padding(2, 0, 2, 0);
            this.lbClose.Name = "lbClose";
            this.lbClose.Size = new Size(0x27, 0x1b);
            this.lbClose.TabIndex = 3;
            this.lbClose.Text = "×";
            this.lbClose.Click += new EventHandler(this.lbClose_Click);
            this.label6.AutoSize = true;
            this.label6.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label6.Location = new Point(18, 6);
            this.label6.Margin = new Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x4a, 0x16);
            this.label6.TabIndex = 0;
            this.label6.Text = "门店对账";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xee, 0xee, 0xee);
            base.ClientSize = new Size(0x312, 590);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.btnSearch);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.dtEnd);
            base.Controls.Add(this.btnPrint);
            base.Controls.Add(this.dtStart);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.plMain);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "CheckMoney";
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CheckMoney";
            base.Load += new EventHandler(this.CheckMoney_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Clicking the statement label returns focus to the scrollable panel.
        /// </summary>
        private void lb1_Click(object sender, EventArgs e)
        {
            this.plMain.Focus();
        }

        /// <summary>
        /// With FormBorderStyle.None there is no system close button, so this label is the form's
        /// own way to close.
        /// </summary>
        private void lbClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Clicking the panel's empty area also gives it focus, keeping the statement panel as the
        /// focused control.
        /// </summary>
        private void plMain_Click(object sender, EventArgs e)
        {
            this.plMain.Focus();
        }
    }
}
