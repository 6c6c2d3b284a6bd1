using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using QuariRel;
using Xunit;

namespace Till.Tests.P003
{
    [CollectionDefinition("P003 windows", DisableParallelization = true)]
    public class WindowCollection
    {
    }

    /// <summary>
    /// The windowed jobs and the rules they rest on, run in this process as Program.Main runs
    /// them, with a timer playing the cashier (and answering message boxes).
    /// </summary>
    [Collection("P003 windows")]
    public class WindowRuleTests
    {
        static WindowRuleTests()
        {
            Relay.LoadNativeStandIns();
        }

        private static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>A key pressed on the form, after the current timer tick has returned.</summary>
        private static void Press(Form f, Keys key)
        {
            f.BeginInvoke(new Action(() =>
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { new KeyEventArgs(key) })));
        }

        /// <summary>
        /// Runs FrmInit as Program.Main does, with the run's files in dir. cashier sees each open
        /// window on every tick; message boxes get the answer given.
        /// </summary>
        private static void RunInit(string dir, string args, Action<Form> cashier = null, DialogResult answer = DialogResult.OK)
        {
            // The workers of FrmWaitWx report back through the thread's context, as in the program.
            // Mono's context posts through one control made on the first thread that used it
            // (another test's, here); for this run it is one of this thread.
            var previous = SynchronizationContext.Current;
            var poster = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            var previousPoster = poster.GetValue(null);
            var threadPoster = new Control();
            threadPoster.Handle.ToString();
            var quitTarget = new Form();
            quitTarget.Handle.ToString();
            poster.SetValue(null, threadPoster);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            GParam.argsStr = args;
            FrmMain._isCancel = true;
            FrmMain._transaction_id = FrmMain._refund_id = FrmMain._code_url = string.Empty;
            var init = new FrmInit();
            GParam.InputIniFullName = Path.Combine(dir, GParam.InputIniName);
            GParam.ResultIniFullName = Path.Combine(dir, GParam.ResultIniName);
            GParam.InputTXTFullName = Path.Combine(dir, GParam.InputTXTName);
            GParam.LastQueryOrderIniFname = Path.Combine(dir, GParam.LastQueryOrderIni);
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            var deadline = DateTime.Now.AddSeconds(60);
            bool late = false;
            timer.Tick += (s, e) =>
            {
                // Under Mono, Application.Exit from inside nested dialogs leaves their loops
                // waiting; once the start form is gone, each loop left is ended (Program.Main ends
                // the process instead).
                if (init.IsDisposed)
                {
                    var thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
                    var current = thread.GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
                    thread.GetProperty("Context", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(current, new ApplicationContext(quitTarget));
                    typeof(Application).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostQuitMessage", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { 0 });
                    return;
                }
                if (DateTime.Now > deadline && !late)
                {
                    late = true;
                    Application.Exit();
                }
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed && f.Visible).ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm")
                    {
                        cashier?.Invoke(f);
                        continue;
                    }
                    var button = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == answer);
                    if (button != null)
                    {
                        button.PerformClick();
                    }
                    else
                    {
                        f.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            try
            {
                Application.Run(init);
            }
            finally
            {
                timer.Dispose();
                SynchronizationContext.SetSynchronizationContext(previous);
                poster.SetValue(null, previousPoster);
                threadPoster.Dispose();
                quitTarget.Dispose();
            }
            Assert.False(late, "the run did not end within 60 s");
        }

        /// <summary>The cashier scans code into FrmMain once and confirms with Return.</summary>
        private static Action<Form> Scan(string code)
        {
            bool done = false;
            return f =>
            {
                if (f is FrmMain && !done)
                {
                    done = true;
                    Get<TextBox>(f, "txtBarCode").Text = code;
                    Press(f, Keys.Return);
                }
            };
        }

        private static string Flow()
        {
            return new Random().Next(100000, 999999).ToString();
        }

        // total_fee 0 stops the run after its message, before any request.
        [Fact]
        public void ZeroTotalFeeExitsWithoutCallingTheRelay()
        {
            var flow = Flow();
            var dir = Relay.NewDir("interface_type", "5", "auth_code", "101111111111111111", "flow_no", flow, "sell_way", "A");

            RunInit(dir, Relay.Args("", 0));

            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.DoesNotContain(Relay.Orders().Keys, k => k.Contains(flow));
        }

        // The order number: softdog_id (blank: eight zeros), branch, flow and random digits 0-8.
        [Fact]
        public void OrderNumberIsDogBranchFlowAndRandomDigits()
        {
            FrmMain.payinfo = new WxPayInfo { softdog_id = " ", branch_no = "007", flow_no = "123" };
            GParam.RandomNoLen = 6;
            var frm = new FrmMain();
            Assert.Matches(new Regex("^00000000007123[0-8]{6}$"), frm.MakeOutTradeNo());
            FrmMain.payinfo.softdog_id = "D0G";
            Assert.Matches(new Regex("^D0G007123[0-8]{6}$"), frm.MakeOutTradeNo());
            frm.Dispose();
        }

        // The cashier's pad on FrmMain: no key lies under the close picture, which cancels the sale.
        [Fact]
        public void NoPadKeyLiesUnderTheClosePicture()
        {
            FrmMain.payinfo = new WxPayInfo();
            using (var frm = new FrmMain())
            {
                var picture = Get<PictureBox>(frm, "pictureBox1").Bounds;
                var pad = Get<NumKeyBoard>(frm, "numKeyBoard1");
                var keys = pad.Controls[0].Controls.Cast<Control>().Select(c => c.Controls[0]).ToList();
                Assert.Equal(13, keys.Count);
                foreach (var key in keys)
                {
                    var bounds = key.Bounds;
                    for (var c = key.Parent; c != frm; c = c.Parent)
                    {
                        bounds.Offset(c.Location);
                    }
                    Assert.False(bounds.IntersectsWith(picture), key.Text + " at " + bounds + " lies under the close picture at " + picture);
                }
            }
        }

        // pay_sell (0), sale: an empty code is refused and the window stays open; a scanned code
        // is paid once the customer confirms (USERPAYING: the pending order is kept meanwhile).
        [Fact]
        public void SaleRefusesAnEmptyCodeThenPaysAfterTheCustomerConfirms()
        {
            var dir = Relay.NewDir("interface_type", "0", "sell_way", "A", "branch_no", "007", "flow_no", Flow());
            var pending = Path.Combine(dir, GParam.LastQueryOrderIni);
            int step = 0;
            bool pendingSeen = false;
            RunInit(dir, Relay.Args(""), f =>
            {
                if (f is FrmMain && step == 0)
                {
                    step = 1;
                    Press(f, Keys.Return);
                }
                else if (f is FrmMain && step == 1 && Get<TextBox>(f, "lblMessage").Visible)
                {
                    Assert.Equal("手机条码不能为空！", Get<TextBox>(f, "lblMessage").Text);
                    step = 2;
                    Get<TextBox>(f, "txtBarCode").Text = "111111111111111111";
                    Press(f, Keys.Return);
                }
                else if (f is FrmWaitWx)
                {
                    pendingSeen |= File.Exists(pending);
                }
            });

            var no = Relay.Result(dir, "out_trade_no");
            Assert.True(pendingSeen);
            Assert.False(File.Exists(pending));
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal("111111111111111111", Relay.Result(dir, "auth_code"));
            Assert.Equal(Relay.Orders()[no]["transaction_id"], Relay.Result(dir, "transaction_id"));
        }

        // The reply to a micropay decides: polling (with the pending order saved), or a
        // message in FrmMain, which the cashier leaves with Esc.
        [Theory]
        [InlineData("131111111111111111", "0", true, "支付失败，客户在手机上关闭了付款界面(密码输入界面点击了关闭)。")]
        [InlineData("161111111111111111", "1", true, null)]
        [InlineData("171111111111111111", "1", true, null)]
        [InlineData("141111111111111111", "0", false, "支付失败:条码错误，请重新输入！(二维码已过期，请用户在微信上刷新后再试)")]
        public void PaymentReplyDecidesTheNextStep(string code, string tradeFlag, bool savesPending, string message)
        {
            var dir = Relay.NewDir("interface_type", "0", "sell_way", "A", "flow_no", Flow());
            var pending = Path.Combine(dir, GParam.LastQueryOrderIni);
            var scan = Scan(code);
            bool pendingSeen = false;
            string shown = null;
            RunInit(dir, Relay.Args(""), f =>
            {
                scan(f);
                if (f is FrmWaitWx)
                {
                    pendingSeen |= File.Exists(pending);
                }
                var msg = f is FrmMain ? Get<TextBox>(f, "lblMessage") : null;
                if (msg != null && msg.Visible && shown == null)
                {
                    shown = msg.Text;
                    Press(f, Keys.Escape);
                }
            });

            Assert.Equal(tradeFlag, Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(savesPending, pendingSeen);
            Assert.Equal(message, shown);
        }

        // Cancel becomes active after 30 ticks and works in two steps; the order left unfinished is
        // offered on the next start with the same flow_no and amount, and queried to its end.
        [Fact]
        public void TwoStepCancelLeavesThePendingOrderThatTheNextStartResumes()
        {
            var flow = Flow();
            var dir = Relay.NewDir("interface_type", "0", "sell_way", "A", "flow_no", flow);
            var pending = Path.Combine(dir, GParam.LastQueryOrderIni);
            var scan = Scan("121111111111111111");
            RunInit(dir, Relay.Args(""), f =>
            {
                scan(f);
                if (f is FrmWaitWx && File.Exists(pending))
                {
                    var exit = Get<Button>(f, "btnExit");
                    var ok = Get<Button>(f, "btnOK");
                    if (!exit.Enabled)
                    {
                        for (int i = 0; i < 29; i++)
                        {
                            ((FrmWaitWx)f).timer1_Tick(null, EventArgs.Empty);
                        }
                        Assert.False(exit.Enabled);
                        ((FrmWaitWx)f).timer1_Tick(null, EventArgs.Empty);
                        Assert.True(exit.Enabled);
                        exit.PerformClick();
                        Assert.True(ok.Visible);
                    }
                    else if (ok.Visible)
                    {
                        exit.PerformClick();
                    }
                }
            });
            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            var no = SIIniFile.GetLocalSysParam(GParam.IniSectionName, "out_trade_no", "", pending);
            Assert.Equal(Relay.Result(dir, "out_trade_no"), no);

            RunInit(dir, Relay.Args(""), f =>
            {
                if (f is FrmWaitWx)
                {
                    Relay.PayAtRelay(no);
                }
            }, DialogResult.Yes);

            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(no, Relay.Result(dir, "out_trade_no"));
            Assert.False(File.Exists(pending));
        }

        // pay_sell (0), refund (sell_way B): starts at once and records the relay's refund_id; a
        // refund the relay refuses is reported and ends with flag 0.
        [Fact]
        public void RefundRecordsTheRefundId()
        {
            var pay = Relay.NewDir("interface_type", "5", "auth_code", "101111111111111111", "flow_no", Flow(), "sell_way", "A");
            Relay.Run(pay, Relay.Args(""));
            var no = Relay.Result(pay, "out_trade_no");

            var dir = Relay.NewDir("interface_type", "0", "sell_way", "B", "refund_fee", "500", "flow_no", Flow());
            RunInit(dir, Relay.Args(no));
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(no, Relay.Result(dir, "out_trade_no"));
            Assert.NotEqual("", Relay.Result(dir, "out_refund_no"));
            Assert.Equal(Relay.Orders()[no]["state"], "REFUND");
            var refundId = Relay.Result(dir, "refund_id");
            Assert.StartsWith("5000", refundId);

            SIIniFile.SetLocalSysParam("Wxpay", "refund_fee", "999999", Path.Combine(dir, GParam.InputIniName));
            RunInit(dir, Relay.Args(no));
            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal("", Relay.Result(dir, "refund_id"));
        }

        // pay_scan_qrcode (1): the customer is shown the order's QR code while FrmWaitWx polls;
        // the customer, still paying at the first query, pays later, which ends the run as paid.
        [Fact]
        public void ScanQrCodeIsPaidWhenTheCustomerPays()
        {
            var dir = Relay.NewDir("interface_type", "1", "sell_way", "A", "flow_no", Flow());
            bool shown = false;
            RunInit(dir, Relay.Args(""), f =>
            {
                if (f is FrmCusScanBarcode)
                {
                    shown = f.Controls.OfType<PictureBox>().Single().Image.Width == 196;
                }
                else if (f is FrmWaitWx && shown
                    && Convert.ToInt32(Relay.Orders()[FrmMain.payinfo.out_trade_no]["queries"]) >= 1)
                {
                    Relay.PayAtRelay(FrmMain.payinfo.out_trade_no);
                }
            });

            var no = Relay.Result(dir, "out_trade_no");
            Assert.True(shown);
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(Relay.Orders()[no]["code_url"], Relay.Result(dir, "code_url"));
            Assert.Equal(Relay.Orders()[no]["transaction_id"], Relay.Result(dir, "transaction_id"));
        }
    }
}
