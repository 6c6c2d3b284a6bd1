/*
 * Runs a card refund screen. The operator types, scans or reads a card code, the control queries
 * it through Business.ReadRetreatMultipleCard, and the package details are drawn into groupBox1 as
 * generated labels and two buttons. On confirm, the refund cash and points are checked against the
 * package's sale price and points, then sent through CancelStoreCardRechargeForHedging. An
 * on-screen keypad types into whichever text box last had focus, which GotFocus handlers wired at
 * load keep in _lastTextBox. A successful read fills ret, rechargeId, fOrderNum and fPackageCode,
 * which the confirm step depends on; the read handler enables confirm on success, while reset or a
 * failed read disable it.
 */
#pragma warning disable 1591

namespace GarroZo.KzFunctions
{
    using GarroZo.Command;
    using GarroZo.Global;
    using GarroZo.Model;
    using GarroZo.Model.Functions;
    using GarroZo.Model.Professional;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    public partial class UCWDCardBack : UserControl
    {
        /// <summary>
        /// Set from the card info of each successful read and cleared to empty when a read fails.
        /// </summary>
        private string darkCode = string.Empty;
        /// <summary>
        /// Target box for the keypad buttons. It is null until Load runs, so keypad presses before
        /// then do nothing; afterwards it tracks the last focused input box.
        /// </summary>
        private TextBox _lastTextBox;
        /// <summary>
        /// Time of the last delete press that changed text; a second press within 0.3 seconds of it
        /// clears the whole box instead of one character.
        /// </summary>
        private DateTime dt1;
        /// <summary>
        /// Package main id taken from the last successful read; sent as fCusPackageCode in the
        /// refund request.
        /// </summary>
        private string rechargeId = string.Empty;
        /// <summary>
        /// Order number from the last successful read, copied into the refund request.
        /// </summary>
        private string fOrderNum = string.Empty;
        private Business _bs = new Business();
        /// <summary>
        /// Response of the most recent read, successful or not; confirm, ticket printing and both
        /// detail dialogs all read package data from it.
        /// </summary>
        private WDcardBackRet ret;
        /// <summary>
        /// Result of the last refund submission; its result code decides between printing and
        /// raising the event, or showing the error message.
        /// </summary>
        private RechargeBackContirmRet ContirmRet;
        private string printTicket = string.Empty;
        /// <summary>
        /// Package code from the last read; sent as fGoodsNum of the refund detail.
        /// </summary>
        private string fPackageCode = string.Empty;
        private RePackageInfo _rePackageInfo = new RePackageInfo();
        /// <summary>
        /// Package query result handed in by the creator; when not null at load, its scan code
        /// pre-fills the card box and a read runs automatically.
        /// </summary>
        private QueryCusPackageInfoRet retDetail = new QueryCusPackageInfoRet();

        /// <summary>
        /// Static, so handlers attached here receive the confirm result from every instance of this
        /// control, and stay attached across instances until removed.
        /// </summary>
        public static event UCWDCardBackFormDelegate UCWDCardBackFormEvent;

        public RePackageInfo rePackageInfo
        {            
            get
            {
                return _rePackageInfo;
            }
            set
            {
                _rePackageInfo = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first so the designer controls exist before any handler can
        /// fire; the package query result is only stored here and used at Load.
        /// </summary>
        public UCWDCardBack(QueryCusPackageInfoRet _retDetail)
        {
            this.InitializeComponent();
            this.retDetail = _retDetail;
        }

        /// <summary>
        /// Each digit button refocuses the target box and sends the key through SendKeys, so the
        /// character is inserted at the caret through the box's normal key handling rather than
        /// appended to Text.
        /// </summary>
        private void btnNum0_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("0");
            }
        }

        private void bntNum1_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("1");
            }
        }

        private void btnNum2_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("2");
            }
        }

        private void btnNum3_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("3");
            }
        }

        private void btnNum4_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("4");
            }
        }

        private void btnNum5_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("5");
            }
        }

        private void bntNum6_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("6");
            }
        }

        private void btnNum7_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("7");
            }
        }

        private void btnNum8_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("8");
            }
        }

        private void btnNum9_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait("9");
            }
        }

        /// <summary>
        /// The dot key works the same way; it is disabled while the card box has focus, so a dot
        /// can only be typed into cash, points or remarks.
        /// </summary>
        private void btnDot_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                this._lastTextBox.Focus();
                SendKeys.SendWait(".");
            }
        }

        /// <summary>
        /// OK only acts while the read button is enabled, and then simply runs the same path as
        /// clicking it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.btnReadCard.Enabled)
            {
                this.btnReadCard_Click(null, null);
                return;
            }
        }

        /// <summary>
        /// Example: with "123" in the box, a press at 0 s leaves "12"; a press 0.2 s later clears
        /// the box. dt1 starts at its default minimum value, so the first press always removes one
        /// character. An empty box outside the window leaves dt1 unchanged.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this._lastTextBox != null)
            {
                if ((DateTime.Now - this.dt1).TotalSeconds <= 0.3)
                {
                    this.dt1 = DateTime.Now;
                    this._lastTextBox.Text = "";
                }
                else if (this._lastTextBox.Text.Length > 0)
                {
                    this.dt1 = DateTime.Now;
                    this._lastTextBox.Text = this._lastTextBox.Text.Remove(this._lastTextBox.Text.Length - 1);
                    // Moves the caret to the end, since setting Text resets the caret position.
                    this._lastTextBox.SelectionStart = this._lastTextBox.Text.Length;
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            //各种账户退费检查
            string strReg = @"^(?=.*\d)\d*(?:\.\d{0,2})?$";
            if (!string.IsNullOrEmpty(tbCash.Text.Trim()))
            {
                if (!Regex.IsMatch(tbCash.Text.Trim(), strReg))
                {
                    MessageBox.Show("金额格式为0.00");
                    tbCash.Select();
                    return;
                }
                else if (Convert.ToDouble(tbCash.Text.ToString()) > Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPrice) / 100)
                {
                    MessageBox.Show("退卡金额不可大于卡原销售价");
                    return;
                }
            }
            // Accepts zero or a positive integer with no leading zeros: "0" and "15" pass, "015"
            // and "1.5" fail.
            string strReg1 = @"^(0|[1-9]\d*)$";
            if (!string.IsNullOrEmpty(tbjifen.Text.Trim()))
            {
                if (!Regex.IsMatch(tbjifen.Text.Trim(), strReg1))
                {
                    MessageBox.Show("积分为正整数");
                    tbjifen.Select();
                    return;
                }
                else if (Convert.ToDouble(tbjifen.Text.ToString()) > Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fIntegral))
                {
                    MessageBox.Show("退卡积分不可大于销售积分");
                    return;
                }
            }
            // These checks run in order. When the sale price is above zero, a positive cash amount
            // is required. When sale points are above zero, a non-zero points value is required.
            // The final message is reached only when both inputs are empty and neither requirement
            // applied.
            if ((string.IsNullOrEmpty(tbCash.Text.Trim()) || Convert.ToDouble(tbCash.Text.Trim()) <= 0) && ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPrice > 0)
            {
                MessageBox.Show("请输入退卡金额,且大于0");
                return;
            }
            else if ((string.IsNullOrEmpty(tbjifen.Text.Trim()) || tbjifen.Text.Trim() == "0") && ret.basePlatformResponseData.baseMapResponse.posPackageBean.fIntegral >0)
            {
                MessageBox.Show("请输入退卡积分,且大于0");
                return;
            }
            else if (string.IsNullOrEmpty(tbCash.Text.Trim()) && string.IsNullOrEmpty(tbjifen.Text.Trim()))
            {
                MessageBox.Show("请输入退卡金额或退卡积分");
                return;
            }
            // Builds a single-detail refund request of order type "2" with a return count of 1,
            // tied to the package and order from the last read.
            RechargeBackConfirm _retInfo = new RechargeBackConfirm();
            _retInfo.packageReturnDetail = new List<RePackageInfo>();
            RePackageInfo _fmodel1 = new RePackageInfo();
            _retInfo.fOrderNum = fOrderNum;
            _retInfo.remark = tbOthers.Text.ToString();
            _retInfo.fOrderType = "2";
            if (!string.IsNullOrEmpty(tbjifen.Text.ToString()))
                _fmodel1.fReturnInteger = Convert.ToInt32(tbjifen.Text.ToString());
            if (!string.IsNullOrEmpty(tbCash.Text.Trim()))
                _fmodel1.fReturnMoney = Convert.ToInt32(Convert.ToDouble(tbCash.Text.ToString()) * 100);
            _fmodel1.fReturnNum = 1;
            _fmodel1.fCusPackageCode = rechargeId;
            _fmodel1.fGoodsNum = fPackageCode;
            // Operator and shop names for the request come from the read response, not from the
            // logged-in session.
            _retInfo.fOperName = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopUserName;
            _retInfo.fOperId = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopUserCode;
            _retInfo.fShopName = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopName;
            _retInfo.packageReturnDetail.Add(_fmodel1);
            // A result code of "200" counts as success; any other code shows resultMsg and leaves
            // the form as it is.
            ContirmRet = _bs.CancelStoreCardRechargeForHedging(_retInfo);
            if (ContirmRet.resultCode == "200")
            {
                // A ticket is printed only when the server's isPrint flag is "0", and the print
                // happens before the event is raised.
                if ((ContirmRet.basePlatformResponseData.baseMapResponse.isPrint == "0"))
                    PrintTicket(ret, _retInfo);
                if (UCWDCardBackFormEvent != null)
                    UCWDCardBackFormEvent.Invoke(ContirmRet);
            }
            else
            {
                MessageBox.Show(ContirmRet.resultMsg);
                return;
            }
        }

        /// <summary>
        /// Clears every input and the generated detail panel and disables confirm. ret and the
        /// stored ids keep their values until the next read.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.tbCash.Text = string.Empty;
            this.tbNum.Text = string.Empty;
            this.tbOthers.Text = string.Empty;
            this.tbCard.Text = string.Empty;
            this.tbjifen.Text = string.Empty;
            this.groupBox1.Controls.Clear();
            this.btnConfirm.Enabled = false;
        }

        /// <summary>
        /// Gets the card code in one of two ways. If the card box is empty or still shows its
        /// placeholder text, the code comes from CommonMethod.ReadCard and is shown masked with
        /// '*'; otherwise the typed text is used. A read error stops here, and an empty code does
        /// nothing.
        /// </summary>
        private void btnReadCard_Click(object sender, EventArgs e)
        {
            string _error = string.Empty;
            string _Cardno = string.Empty;
            string txtCardText = tbCard.Text.ToString();
            if (string.IsNullOrEmpty(tbCard.Text.Trim())||tbCard.Text== "刷卡/扫码")
            {
                _Cardno = CommonMethod.ReadCard(out _error);
                tbCard.Text = _Cardno;
                tbCard.PasswordChar = Convert.ToChar("*");
            }
            else
            {
                _Cardno = tbCard.Text.Trim();
            }
            if (!string.IsNullOrEmpty(_error))
            {
                MessageBox.Show(_error);
                return;
            }
            if (!string.IsNullOrEmpty(_Cardno))
            {
                WDcardBackConfirm _retInfo = new WDcardBackConfirm();
                _retInfo.queryTypeNum = _Cardno;
                _retInfo.PageNum = 1;
                // Only the first page is requested for the given card code.
                ret = _bs.ReadRetreatMultipleCard(_retInfo);
                if (ret.resultCode == "200")
                {
                    // These ids are captured before the panel is rebuilt so that the confirm step
                    // can use them.
                    rechargeId = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fMainId;
                    fOrderNum = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fOrderNum;
                    fPackageCode = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPackageCode;
                    // Clears the panel before rebuilding it, so repeated reads do not stack
                    // controls.
                    groupBox1.Controls.Clear();

                    #region 卡类数据
                    // Label pairs are placed at x 10 and 80 (100 for the last two rows), on rows
                    // 30 pixels apart from y 15 to y 225.
                    Label lab2 = new System.Windows.Forms.Label();
                    lab2.Name = "lab1";
                    lab2.Text = "购套餐会员";
                    lab2.Location = new System.Drawing.Point(10, 15);
                    lab2.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(lab2);
                    Label lab3 = new Label();
                    if (!string.IsNullOrEmpty(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusPhone))
                    {
                        lab3.Text = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusPhone+"("+ ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusName+")";
                    }
                    else
                    {
                        lab3.Text = "";
                    }
                    lab3.Name = "lab2";
                    lab3.Location = new System.Drawing.Point(80, 15);
                    lab3.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab3);

                    Label lab14 = new Label();
                    lab14.Name = "lab1";
                    lab14.Text = "营业员";
                    lab14.Location = new System.Drawing.Point(10, 45);
                    lab14.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(lab14);
                    Label lab15 = new Label();
                    if (!string.IsNullOrEmpty(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopUserCode))
                    {
                        lab15.Text = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopUserCode+"("+ret.basePlatformResponseData.baseMapResponse.posPackageBean.fShopUserName+")";
                    }
                    else
                    {
                        lab15.Text = "";

                    }
                    lab15.Name = "lab4";
                    lab15.Location = new System.Drawing.Point(80, 45);
                    lab15.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab15);

                    Label lab16 = new Label();
                    lab16.Text = "套餐名称";
                    lab16.Name = "lab5";
                    lab16.Location = new System.Drawing.Point(10, 75);
                    lab16.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(lab16);
                    Label lab17 = new Label();
                    lab17.Text = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fTicketName;
                    lab17.Name = "lab6";
                    lab17.Location = new System.Drawing.Point(80, 75);
                    lab17.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab17);

                    Label lab18 = new Label();
                    lab18.Name = "lab7";
                    lab18.Text = "退款类型";
                    lab18.Location = new System.Drawing.Point(10, 105);
                    lab18.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(lab18);
                    Label lab19 = new Label();
                    // Cancel type "1" and "2" each get their own text; any other value leaves this
                    // label blank.
                    if (ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCancelType == "1")
                    {
                        lab19.Text = "只退现金";
                    }
                    if (ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCancelType == "2")
                    {
                        lab19.Text = "按照支付方式原路返回";
                    }
                    lab19.Name = "lab2";
                    lab19.Location = new System.Drawing.Point(80, 105);
                    lab19.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab19);

                    Label lab20 = new Label();
                    lab20.Name = "lab1";
                    lab20.Text = "原销售价";
                    lab20.Location = new System.Drawing.Point(10, 135);
                    lab20.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(lab20);
                    Label lab21 = new Label();
                    // The price is shown in yuan from cents, for example fPrice 5000 displays as
                    // "50元".
                    lab21.Text = (Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPrice) / 100).ToString() + "元";
                    lab21.Name = "lab2";
                    lab21.Location = new System.Drawing.Point(80, 135);
                    lab21.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab21);

                    Label labtop = new Label();
                    labtop.Name = "lab1";
                    labtop.Text = "销售积分";
                    labtop.Location = new System.Drawing.Point(10, 165);
                    labtop.Size = new System.Drawing.Size(70, 25);
                    this.groupBox1.Controls.Add(labtop);
                    Label labtop1 = new Label();
                    labtop1.Text = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fIntegral.ToString();
                    labtop1.Name = "lab16";
                    labtop1.Location = new System.Drawing.Point(80, 165);
                    labtop1.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(labtop1);

                    Label lab32 = new Label();
                    lab32.Name = "lab13";
                    lab32.Text = "套餐原始金额";
                    lab32.Location = new System.Drawing.Point(10, 195);
                    lab32.Size = new System.Drawing.Size(90, 25);
                    this.groupBox1.Controls.Add(lab32);
                    Label lab33 = new Label();
                    // Original and remaining package amounts are also divided by 100 but shown
                    // without a currency suffix.
                    lab33.Text = (Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fOldee) / 100).ToString();
                    lab33.Name = "lab12";
                    lab33.Location = new System.Drawing.Point(100, 195);
                    lab33.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab33);

                    Label lab34 = new Label();
                    lab34.Name = "lab13";
                    lab34.Text = "剩余金额";
                    lab34.Location = new System.Drawing.Point(10, 225);
                    lab34.Size = new System.Drawing.Size(90, 25);
                    this.groupBox1.Controls.Add(lab34);
                    Label lab35 = new Label();
                    lab35.Text = (Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.posPackageBean.fee) / 100).ToString();
                    lab35.Name = "lab14";
                    lab35.Location = new System.Drawing.Point(100, 225);
                    lab35.Size = new System.Drawing.Size(180, 25);
                    this.groupBox1.Controls.Add(lab35);
                    // The phone number from the read response fills tbNum.
                    tbNum.Text = ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusPhone;
                    darkCode = ret.basePlatformResponseData.baseMapResponse.posPackageBean.cardInfoBean.fDarkCode;

                    #endregion

                    // Opens the package detail dialog (btn_Click) for the current read result;
                    // both buttons sit below the last label row at y 250.
                    Button btn = new Button();
                    btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    btn.FlatAppearance.BorderColor = Color.FromArgb(255, 136, 21);
                    btn.Width = 120;
                    btn.Height = 40;
                    btn.Location = new Point(10, 250);
                    btn.Font = new Font("宋体", (float)9);
                    btn.ForeColor = Color.FromArgb(0, 0, 0);
                    btn.Text = "套餐详情";
                    this.groupBox1.Controls.Add(btn);
                    btn.Click += new System.EventHandler(this.btn_Click);
                    // The marketing detail button opens UCMarketingDetail (btn1_Click).
                    Button btn1 = new Button();
                    btn1.Width = 120;
                    btn1.Height = 40;
                    btn1.Location = new Point(140, 250);
                    btn1.Text = "营销明细";
                    this.groupBox1.Controls.Add(btn1);
                    btn1.Click += new System.EventHandler(this.btn1_Click);


                    // Confirm becomes usable only here, after a successful read, and is given the
                    // orange highlight used elsewhere on the form.
                    btnConfirm.Enabled = true;
                    btnConfirm.BackColor = System.Drawing.Color.FromArgb(255, 136, 21);
                }
                else
                {
                    // On failure, the details panel, phone and dark code are cleared and confirm
                    // is disabled, while ret still holds the failed response.
                    MessageBox.Show(ret.resultMsg);
                    btnConfirm.Enabled = false;
                    btnConfirm.BackColor = System.Drawing.Color.FromArgb(212, 208, 200);
                    groupBox1.Controls.Clear();
                    tbNum.Text = "";
                    darkCode = string.Empty;
                    return;
                }
            }
        }

        /// <summary>
        /// Pressing Enter in the card box starts a read with whatever text the box holds.
        /// </summary>
        private void tbCard_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btnReadCard_Click(null, null);
        }

        /// <summary>
        /// Shows the marketing detail as a modal dialog built from the last read response.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            UCMarketingDetail UI1 = new UCMarketingDetail(ret);
            UI1.ShowDialog();
        }

        /// <summary>
        /// Shows the package plan as a modal dialog built from the last read response.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            WDCardBackPlan UI1 = new WDCardBackPlan(ret);
            UI1.ShowDialog();
        }

        /// <summary>
        /// Clicking the card box empties it, so the next read falls through to the card reader
        /// instead of reusing typed text.
        /// </summary>
        private void tbCard_MouseClick(object sender, MouseEventArgs e)
        {
            tbCard.Text = "";
        }

        /// <summary>
        /// Builds the refund ticket as "label|value" lines framed by dash lines. A PirnterPaper
        /// setting of "0" selects the longer dash line and any other value the shorter one. The
        /// phone line is skipped when no phone is on record.
        /// </summary>
        private void PrintTicket(WDcardBackRet _ret, RechargeBackConfirm model)
        {
            string printdashLine = string.Empty;
            string fOperName = string.Empty;
            if (!string.IsNullOrEmpty(model.fOperName))
            {
                fOperName = "(" + model.fOperName + ")";
            }
            if (GlobalResource.UserConfig["PirnterPaper"] == "0")
            {
                printdashLine = "--------------------------------------\n";//80
            }
            else
            {
                printdashLine = "----------------------------\n";//58
            }
            StringBuilder _strticketData1 = new StringBuilder();
            _strticketData1.Append(model.fShopName + "\n");
            _strticketData1.Append("套餐退款凭证\n");
            _strticketData1.Append(printdashLine);
            _strticketData1.Append("订单号|" + model.fOrderNum + "\n");
            _strticketData1.Append("操作时间|" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\n");
            _strticketData1.Append("营业员|" + model.fOperId + fOperName + "\n");
            _strticketData1.Append("会员号|" + _ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusCode + "\n");
            if(!string.IsNullOrEmpty(_ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusPhone))
            _strticketData1.Append("手机号|" + _ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCusPhone + "\n");
            _strticketData1.Append("套餐名称|" +_ret.basePlatformResponseData.baseMapResponse.posPackageBean.fTicketName + "\n");
            _strticketData1.Append("套餐号|" + _ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPackageCode + "\n");
            _strticketData1.Append("原销售价|" + (Convert.ToDouble(_ret.basePlatformResponseData.baseMapResponse.posPackageBean.fPrice) / 100).ToString("0.00") + "\n");
            // The refund amount is read back from the request's first detail in cents and printed
            // in yuan with two decimals.
            _strticketData1.Append("退款金额|" + (Convert.ToDouble(model.packageReturnDetail[0].fReturnMoney) / 100).ToString("0.00") + "\n");
            _strticketData1.Append(printdashLine);
            // The printer named "Evo" is driven through an open, text, begin and close sequence of
            // calls; any other printer takes the whole text in one CurrentPrint call.
            if (GlobalResource.UserConfig["PrinterName"] == "Evo")
            {
                CommonMethod.P_OpenPrint();
                CommonMethod.P_PrintText(_strticketData1.ToString());
                CommonMethod.P_BeginPrint();
                CommonMethod.P_ClosePrint();
            }
            else
                CommonMethod.CurrentPrint(_strticketData1.ToString());
        }

        /// <summary>
        /// Focuses the card box and sets the keypad target directly, because the GotFocus handlers
        /// that would do this are only attached afterwards. The automatic read runs last, once
        /// every handler is in place.
        /// </summary>
        private void UCWDCardBack_Load(object sender, EventArgs e)
        {
            this.tbCard.Select();
            this._lastTextBox = this.tbCard;
            this.tbCard.GotFocus += new EventHandler(this.tbCard_GotFocus);
            this.tbCash.GotFocus += new EventHandler(this.tbCash_GotFocus);
            this.tbOthers.GotFocus += new EventHandler(this.tbOthers_GotFocus);
            this.tbjifen.GotFocus += new EventHandler(this.tbjifen_GotFocus);
            if (retDetail != null)
            {
                tbCard.Text = retDetail.basePlatformResponseData.baseMapResponse.packageInfo.fScanCode;
                btnReadCard_Click(null,null);
            }
        }

        /// <summary>
        /// The points, remarks and cash boxes each enable the dot key and become the keypad target
        /// when focused.
        /// </summary>
        private void tbjifen_GotFocus(object sender, EventArgs e)
        {
            this.btnDot.Enabled = true;
            this._lastTextBox = this.tbjifen;
        }

        private void tbOthers_GotFocus(object sender, EventArgs e)
        {
            this.btnDot.Enabled = true;
            this._lastTextBox = this.tbOthers;
        }

        private void tbCash_GotFocus(object sender, EventArgs e)
        {
            this.btnDot.Enabled = true;
            this._lastTextBox = this.tbCash;
        }

        /// <summary>
        /// The card box disables the dot key, so card codes can only get digits from the keypad.
        /// </summary>
        private void tbCard_GotFocus(object sender, EventArgs e)
        {

            this.btnDot.Enabled = false;
            this._lastTextBox = this.tbCard;
        }

        /// <summary>
        /// Enter while the read button has focus also runs the read path.
        /// </summary>
        private void btnReadCard_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btnReadCard_Click(null,null);
        }

        
        /// <summary>
        /// Signature of UCWDCardBackFormEvent; subscribers receive the successful refund
        /// confirmation result.
        /// </summary>
        public delegate void UCWDCardBackFormDelegate(RechargeBackContirmRet ContirmRet);
    }
}

#pragma warning restore 1591
