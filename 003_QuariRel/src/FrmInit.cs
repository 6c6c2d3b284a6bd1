using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;

namespace QuariRel
{
    /// <summary>
    /// Borderless progress form whose Load handler drives the whole run: clear old results, read
    /// the input, then dispatch on interface_type.
    /// </summary>
    public class FrmInit : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblLoading;

        string not_show_init = "0";
        string queryJsonStr = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmInit));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblLoading = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(38, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 37);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.BackColor = System.Drawing.Color.Transparent;
            this.lblLoading.Location = new System.Drawing.Point(108, 30);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(119, 12);
            this.lblLoading.TabIndex = 2;
            this.lblLoading.Text = "正在处理，请稍等...";
            // 
            // FrmInit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(284, 71);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmInit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在处理";
            this.Load += new System.EventHandler(this.FrmInit_Load);
            this.Shown += new System.EventHandler(this.FrmInit_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region init
        /// <summary>
        /// Paths are built from the executable's folder, so they do not depend on the caller's
        /// working directory. payinfo is created here so that Start can fill it.
        /// </summary>
        public FrmInit()
        {
            InitializeComponent();

            try
            {
                GLog.WLog("FrmInit -------------------------------------------");

                GParam.InputIniFullName = Path.Combine(Application.StartupPath, GParam.InputIniName);
                GParam.ResultIniFullName = Path.Combine(Application.StartupPath, GParam.ResultIniName);
                GParam.InputTXTFullName = Path.Combine(Application.StartupPath, GParam.InputTXTName);

                GParam.LastQueryOrderIniFname = Path.Combine(Application.StartupPath, GParam.LastQueryOrderIni);

                FrmMain.payinfo = new WxPayInfo();
            }
            catch { }
        }

        /// <summary>
        /// Start runs from Load, before the form is first painted, so FrmMain's dialog opens from
        /// inside this handler.
        /// </summary>
        private void FrmInit_Load(object sender, EventArgs e)
        {
            GLog.WLog("FrmInit_Load");

            this.Start();
        }
        
        private void FrmInit_Shown(object sender, EventArgs e)
        {
        }
        #endregion

        private void Start()
        {
            var frm = new FrmMain();

            try
            {
                #region 1.全面文件
                //1.全面文件

                if (File.Exists(GParam.ResultIniFullName))
                {
                    // Removing the previous result INI comes first, so a caller never reads
                    // results from an earlier run. SetAttributes clears read-only, which would
                    // make File.Delete throw. If the file cannot be removed, the app exits before
                    // any payment is attempted.
                    try
                    {
                        File.SetAttributes(GParam.ResultIniFullName, FileAttributes.Normal);
                        File.Delete(GParam.ResultIniFullName);
                    }
                    catch (Exception e)
                    {
                        var msg = "删除文件时异常，请手动删除此文件：" + GParam.ResultIniFullName + " \r\n异常信息:" + e.Message;
                        GLog.WLog(msg);
                        MU.ShowOK_top(msg);
                        Application.Exit();
                        return;
                    }
                }
                #endregion

                #region 1.1 读取参数文件
                // The encrypted TXT takes precedence. Command-line args are read only when that
                // file is absent.
                if (File.Exists(GParam.InputTXTFullName))
                {
                    GLog.WLog("存在：" + GParam.InputTXTName);
                    GParam.InputTXTcontent = File.ReadAllText(GParam.InputTXTFullName);

                    // The same 2048 is passed as the buffer capacity and as the size argument, so
                    // they stay in step.
                    int dwDataSize = 2048;
                    StringBuilder sb = new StringBuilder(dwDataSize);
                    RsaHelper.LibDataDecrypt(GParam.InputTXTcontent, sb, dwDataSize); // 解密
                    var decstr = sb.ToString();

                    // Empty decrypted text counts as failure, so an unreadable file stops here
                    // instead of running with blank fields.
                    if (String.IsNullOrEmpty(decstr))
                    {
                        MessageBox.Show("解密失败");
                        Application.Exit();
                        return;
                    }

                    this.splitInput2016(decstr);
                }
                else if(!string.IsNullOrEmpty(GParam.argsStr))
                {
                    GLog.WLog("GParam.argsStr不为空");

                    // The args payload is one argument with '\n'-separated fields, by position:
                    // appid, mch_id, sub_mch_id, key, out_trade_no, total_fee, server ip.
                    var a = GParam.argsStr.Split('\n');

                    FrmMain.payinfo.appid = a[0];
                    FrmMain.payinfo.mch_id = a[1];
                    FrmMain.payinfo.sub_mch_id = a[2];
                    FrmMain.payinfo.key = a[3];
                    FrmMain.payinfo.out_trade_no = a[4];
                    FrmMain.payinfo.total_fee = (a[5]).TryInt();
                    FrmMain.payinfo.wxpay_serverip = a[6];
                }
                else
                {
                    MessageBox.Show("输入参数为空！");
                    Application.Exit();
                    return;
                }

                // 唯一优先（只适用于虚拟机环境）
                GLog.WLog("传入的server_ip:" + FrmMain.payinfo.wxpay_serverip);
                var fname = "QuariRelip.txt";
                var fullname = Path.Combine(Application.StartupPath, fname);
                if (File.Exists(fullname))
                {
                    GLog.WLog("存在文件:" + fname);
                    // The file contents are trimmed, so a trailing newline does not end up in the
                    // address.
                    FrmMain.payinfo.wxpay_serverip = File.ReadAllText(fullname).Trim();
                    GLog.WLog(" server_ip被改为:" + FrmMain.payinfo.wxpay_serverip);
                }

                if (!string.IsNullOrEmpty(FrmMain.payinfo.out_trade_no))
                {
                    GLog.WLog("传入的out_trade_no:" + FrmMain.payinfo.out_trade_no);
                }
                #endregion

                #region 2.全面参数解析
                //2.全面参数解析

                FrmMain.payinfo.app_name = SIIniFile.GetLocalSysParam("Wxpay", "app_name", "", GParam.InputIniFullName);
                FrmMain.payinfo.body = SIIniFile.GetLocalSysParam("Wxpay", "body", "", GParam.InputIniFullName);
                FrmMain.payinfo.refund_fee = SIIniFile.GetLocalSysParam("Wxpay", "refund_fee", "", GParam.InputIniFullName).TryInt();
                FrmMain.payinfo.sub_appid = SIIniFile.GetLocalSysParam("Wxpay", "sub_appid", "", GParam.InputIniFullName);
                FrmMain.payinfo.softdog_id = SIIniFile.GetLocalSysParam("Wxpay", "softdog_id", "", GParam.InputIniFullName);

                FrmMain.payinfo.sell_way = SIIniFile.GetLocalSysParam("Wxpay", "sell_way", "", GParam.InputIniFullName);
                FrmMain.payinfo.flow_no = SIIniFile.GetLocalSysParam("Wxpay", "flow_no", "", GParam.InputIniFullName);
                FrmMain.payinfo.branch_no = SIIniFile.GetLocalSysParam("Wxpay", "branch_no", "", GParam.InputIniFullName);
                FrmMain.payinfo.detail = SIIniFile.GetLocalSysParam("Wxpay", "detail", "", GParam.InputIniFullName);
                FrmMain.payinfo.attach = SIIniFile.GetLocalSysParam("Wxpay", "attach", "", GParam.InputIniFullName);
                FrmMain.payinfo.device_info = SIIniFile.GetLocalSysParam("Wxpay", "device_info", "", GParam.InputIniFullName);
                // device_info falls back to branch_no only when device_info itself is blank.
                if (string.IsNullOrEmpty(FrmMain.payinfo.device_info) && !string.IsNullOrEmpty(FrmMain.payinfo.branch_no))
                {
                    FrmMain.payinfo.device_info = FrmMain.payinfo.branch_no;
                }

                var random_no_len = SIIniFile.GetLocalSysParam("Wxpay", "random_no_len", "", GParam.InputIniFullName);
                GParam.RandomNoLen = random_no_len.TryInt(2);
                GParam.interface_type = SIIniFile.GetLocalSysParam("Wxpay", "interface_type", "0", GParam.InputIniFullName).TryInt(0);

                // The file's presence alone turns this on. Its contents are never read.
                var use_app_exit = Path.Combine(Application.StartupPath, "use_app_exit.txt");
                if (File.Exists(use_app_exit))
                {
                    GParam.use_app_exit = true;
                }

                FrmMain._code_url = SIIniFile.GetLocalSysParam("Wxpay", "code_url", "", GParam.InputIniFullName);
                FrmMain.payinfo.auth_code = SIIniFile.GetLocalSysParam("Wxpay", "auth_code", "", GParam.InputIniFullName);
                // Defaults to "1" when the key is absent.
                GParam.gen_qrcode_img = SIIniFile.GetLocalSysParam("Wxpay", "gen_qrcode_img", "1", GParam.InputIniFullName);

                // Checked after both input paths, so a zero amount from either the file or the
                // args stops the run before any request.
                if (FrmMain.payinfo.total_fee == 0)
                {
                    GLog.WLog("参数total_fee为0。");
                    MessageBox.Show("参数total_fee为0。");
                    FrmMain.EnvExit();
                    return;
                }
                #endregion

                GLog.WLog("已进入interface_type:" + GParam.interface_type.ToString());

                // Every branch ends with EnvExit and return, so exactly one interface runs per
                // launch.
                if (GParam.interface_type == (int)InterfaceType.pay_sell)
                {
                    #region 零售支付
                    // 零售支付

                    if (String.IsNullOrEmpty(FrmMain.payinfo.sell_way) || String.IsNullOrEmpty(FrmMain.payinfo.sell_way.Trim()))
                    {
                        // A sell_way made only of spaces is treated as empty.
                        GLog.WLog("参数sell_way为空。");
                        MessageBox.Show("参数sell_way为空。");
                        FrmMain.EnvExit();
                        return;
                    }

                    GLog.WLog("sell_way:" + FrmMain.payinfo.sell_way);

                    frm.TopLevel = true;
                    // ShowDialog blocks until FrmMain closes, and only then does EnvExit run.
                    frm.ShowDialog();
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else if (GParam.interface_type == (int)InterfaceType.pay_scan_qrcode)
                {
                    #region scan_barcode
                    // 扫描二维码

                    frm.ScanBarCodePay();
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else if (GParam.interface_type == (int)InterfaceType.pay_scan_barcode)
                {
                    #region scan_barcode
                    // 扫描条码

                    frm.ScanBarCodePay();
                    // Same call as the QR-scan branch above.
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else if (GParam.interface_type == (int)InterfaceType.pay_open_qrcode)
                {
                    #region fu_open_qrcode
                    // 扫描二维码 只支持微信

                    if (!string.IsNullOrEmpty(FrmMain._code_url) && !string.IsNullOrEmpty(FrmMain.payinfo.out_trade_no))
                    {
                        // Fixed version 8 at level M holds at most 152 bytes in byte mode. It has
                        // 49x49 modules, so at scale 4 the symbol is 196 px across.
                        var qrCodeEncoder = new QRCodeEncoder();
                        qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                        qrCodeEncoder.QRCodeScale = 4;
                        qrCodeEncoder.QRCodeVersion = 8;
                        qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                        var barcode_img = qrCodeEncoder.Encode(FrmMain._code_url);


                        // The image is named after out_trade_no, so a repeated order number reuses
                        // the same file in wx_qrcode.
                        var img_name = FrmMain.payinfo.out_trade_no + ".jpg";
                        var folder = Path.Combine(Application.StartupPath, "wx_qrcode");
                        // A failure to create the folder is swallowed here. The FileStream below
                        // then throws, and Start's catch handles it.
                        try
                        {
                            if (!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                            }
                        }
                        catch { }
                        var img_fullname = Path.Combine(folder, img_name);

                        var fs = new FileStream(img_fullname, FileMode.OpenOrCreate, FileAccess.Write);
                        barcode_img.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                        fs.Close();
                        barcode_img.Dispose();
                    }

                    // The status query runs whether or not an image was made.
                    CreateQuery();
                    if (retinfo == null)
                    {
                        GLog.WLog("查询时retinfo为NULL");
                    }
                    if (retinfo != null && !string.IsNullOrEmpty(retinfo.return_code)
                        && retinfo.return_code.Trim().ToUpper() == "SUCCESS"
                        && !string.IsNullOrEmpty(retinfo.result_code)
                        && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                    {

                        if (!string.IsNullOrEmpty(retinfo.transaction_id))
                        {
                            FrmMain._transaction_id = retinfo.transaction_id;
                        }

                        // NOTPAY is written when the query succeeds but reports no state.
                        var trade_state = "NOTPAY";
                        if (!string.IsNullOrEmpty(retinfo.trade_state) && !string.IsNullOrEmpty(retinfo.trade_state.Trim()))
                        {
                            trade_state = retinfo.trade_state.Trim().ToUpper();
                        }
                        // trade_state is written only when both return_code and result_code are
                        // SUCCESS. Otherwise the result INI has no such key.
                        SIIniFile.SetLocalSysParam("Wxpay", "trade_state", trade_state, GParam.ResultIniFullName);
                        if (trade_state == "SUCCESS")
                        {
                            // Only a SUCCESS state clears _isCancel.
                            FrmMain._isCancel = false;
                        }
                    }
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else if (GParam.interface_type == (int)InterfaceType.pay_transcancel)
                {
                    #region transcancel
                    // 退款

                    frm.TransCancel();
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else if (GParam.interface_type == (int)InterfaceType.only_pay)
                {
                    #region 纯支付
                    // 纯支付
                    CreatePayOnly();
                    FrmMain.EnvExit();
                    return;
                    #endregion
                }
                else
                {
                    FrmMain.EnvExit();
                    return;
                }
            }
            catch (Exception exx)
            {
                var msg = "load:" + exx.Message;
                GLog.WLog(msg);
                // Errors in retail payment are logged without a pop-up.
                if (GParam.interface_type != (int)InterfaceType.pay_sell)
                {
                    MU.ShowOK_top(msg);
                }
                FrmMain.EnvExit();
            }
        }

        /// <summary>
        /// Set by CreateQuery. It stays null when the query throws, because that exception is
        /// swallowed.
        /// </summary>
        private WxPayReturnInfo retinfo = null;
        private void CreateQuery()
        {
            try
            {
                #region 参数
                var form = new FrmMain();

                var param = form.MakeModel();
                var frmWaitWx = new FrmWaitWx(param, MyTradeType.payquery);
                retinfo = frmWaitWx.QueryCore();
                #endregion
            }
            catch (Exception mye) { }
        }

        /// <summary>
        /// Runs a payment with a freshly generated out_trade_no and copies each reply field into
        /// the result INI only when it is non-empty.
        /// </summary>
        private void CreatePayOnly()
        {
            try
            {
                #region 参数
                var form = new FrmMain();
                // Replaces any out_trade_no that came from the input.
                FrmMain.payinfo.out_trade_no = form.MakeOutTradeNo();
                var param = form.MakeModel();

                var frmWaitWx = new FrmWaitWx(param, MyTradeType.pay);
                var ret = frmWaitWx.CreateTrans();
                var retinfo = JsonConvert.DeserializeObject<WxPayReturnInfo>(ret);

                if (!string.IsNullOrEmpty(retinfo.return_code))
                {
                    SIIniFile.SetLocalSysParam("Wxpay", "return_code", retinfo.return_code, GParam.ResultIniFullName);
                }
                if (!string.IsNullOrEmpty(retinfo.return_msg))
                {
                    SIIniFile.SetLocalSysParam("Wxpay", "return_msg", retinfo.return_msg, GParam.ResultIniFullName);
                }
                if (!string.IsNullOrEmpty(retinfo.result_code))
                {
                    SIIniFile.SetLocalSysParam("Wxpay", "result_code", retinfo.result_code, GParam.ResultIniFullName);
                }
                // Success needs both codes equal to SUCCESS, compared trimmed and upper-cased.
                if (!string.IsNullOrEmpty(retinfo.return_code) && retinfo.return_code.Trim().ToUpper() == "SUCCESS"
                    && !string.IsNullOrEmpty(retinfo.result_code) && retinfo.result_code.Trim().ToUpper() == "SUCCESS")
                {
                    if (!string.IsNullOrEmpty(retinfo.transaction_id))
                    {
                        FrmMain._transaction_id = retinfo.transaction_id;
                    }
                    FrmMain._isCancel = false;
                }
                if (!string.IsNullOrEmpty(retinfo.err_code))
                {
                    SIIniFile.SetLocalSysParam("Wxpay", "err_code", retinfo.err_code, GParam.ResultIniFullName);
                }
                if (!string.IsNullOrEmpty(retinfo.err_code_des))
                {
                    SIIniFile.SetLocalSysParam("Wxpay", "err_code_des", retinfo.err_code_des, GParam.ResultIniFullName);
                }
                #endregion
            }
            catch (Exception mye) {

                // "error" is written first. Connection and name-resolution failures keep it. Any
                // other WebException may have reached the server, so it is replaced below.
                SIIniFile.SetLocalSysParam("Wxpay", "err_code", "error", GParam.ResultIniFullName);
                if (mye is WebException)
                {
                    var wye = (WebException)mye;
                    if (wye.Status != WebExceptionStatus.ConnectFailure && wye.Status != WebExceptionStatus.NameResolutionFailure)
                    {
                        // 非连线问题，可以去查询
                        SIIniFile.SetLocalSysParam("Wxpay", "err_code", "USERPAYING", GParam.ResultIniFullName);
                    }
                }
                SIIniFile.SetLocalSysParam("Wxpay", "err_code_des", mye.Message, GParam.ResultIniFullName);


                GLog.WLog("CreatePayOnly ex:" + MU.GED(mye));
            }
        }

        /// <summary>
        /// Lines are "name=value", matched by case-insensitive prefix in any order. Unknown lines
        /// are ignored and a later duplicate wins. int.Parse throws on a non-numeric total_fee,
        /// which reaches Start's catch.
        /// </summary>
        private void splitInput2016(string inputstr)
        {
            string[] sArray = inputstr.Split(new string[] { "\n" }, StringSplitOptions.None);
            foreach (string s in sArray)
            {
                if (s.ToLower().StartsWith("appid"))
                {
                    FrmMain.payinfo.appid = GetKValue(s);
                }
                if (s.ToLower().StartsWith("mch_id"))
                {
                    FrmMain.payinfo.mch_id = GetKValue(s);
                }
                if (s.ToLower().StartsWith("sub_mch_id"))
                {
                    FrmMain.payinfo.sub_mch_id = GetKValue(s);
                }
                if (s.ToLower().StartsWith("key"))
                {
                    FrmMain.payinfo.key = GetKValue(s);
                }
                if (s.ToLower().StartsWith("out_trade_no"))
                {
                    FrmMain.payinfo.out_trade_no = GetKValue(s);
                }
                if (s.ToLower().StartsWith("total_fee"))
                {
                    FrmMain.payinfo.total_fee = int.Parse(GetKValue(s));
                }
                if (s.ToLower().StartsWith("wxpay_serverip"))
                {
                    FrmMain.payinfo.wxpay_serverip = GetKValue(s);
                }
            }
        }

        /// <summary>
        /// Returns the text after the last '=', untrimmed. "appid=wx1" gives "wx1", "a=b=c" gives
        /// "c", and both "appid=" and a line without '=' give "".
        /// </summary>
        private string GetKValue(string kv)
        {
            string s = string.Empty;
            if (string.IsNullOrEmpty(kv) || string.IsNullOrEmpty(kv.Trim()))
            {
                return s;
            }

            if (kv.Contains("="))
            {
                if (kv.Length == kv.LastIndexOf("=") + 1)
                {
                    return s;
                }
                s = kv.Substring(kv.LastIndexOf("=") + 1);
            }
            else
            {
                return s;
            }

            return s;
        }
    }
}
