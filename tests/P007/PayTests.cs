/*
 * Drives the till's payment window end to end. Each test seeds an order and its member through
 * SeedOrder; Cashier.Pay then adds the order, opens the pay window and plays the tenders in order
 * until the window settles or is closed. Steps on PayForm recur because the window becomes the top
 * one again each time a tender dialog closes, and each step matches only once. The
 * backslash-separated string that StartPay returns is checked for its status and tender entries,
 * with amounts in hundredths. The Store is checked under its lock for balances, payment rows and
 * coupon states.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Command;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>
    /// Shares the platform server and store with the other P007 classes; every test here uses a
    /// different order number, so seeded orders do not clash.
    /// </summary>
    [Collection("P007")]
    public class PayTests
    {
        private readonly Platform _p;

        public PayTests(Platform p)
        {
            _p = p;
        }

        /// <summary>
        /// Seeds shop S7, a member coded M plus the order number with phone 139 plus that number,
        /// and the order at desk A1 with task T plus it. Amount and balance are in hundredths, so
        /// 8850 is 88.50.
        /// </summary>
        private void SeedOrder(string order, long amount, long balance)
        {
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S7", fShopName = "Shop 7", pointsPerYuan = 100 } },
                members = new[] { new { fCusCode = "M" + order, fCusName = "Li", fPhone = "139" + order, fGradeName = "Gold", balance, points = 5000L, fRegisterShop = "S7" } },
                orders = new[] { new { fOrderNum = order, fShopCode = "S7", fDeskNo = "A1", fTaskNum = "T" + order, amount } }
            });
        }

        /// <summary>
        /// Every order here is at shop S7, desk A1, and fee is passed as both amounts of AddOrder.
        /// </summary>
        private static string Pay(Cashier cashier, string order, long fee, string cusCode)
        {
            return cashier.Pay("S7", "A1", "Li", order, fee, cusCode);
        }

        [Fact]
        public void Pay_StoredValueThenCash_SettlesAndLowersBalance()
        {
            // 88.50 due against a balance of 100.00.
            SeedOrder("P8850", 8850, 10000);
            Cashier c = new Cashier()
                .On("PayForm", f =>
                {
                    // Index 0 of listBox1 is the stored value tender; its click handler is then
                    // called directly with a null sender.
                    ListBox lb = Cashier.Field<ListBox>(f, "listBox1");
                    lb.SelectedIndex = 0;
                    Cashier.Call(f, "listBox1_Click", null, EventArgs.Empty);
                })
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "38.50"))
                .On("PayForm", f => ((Button)Cashier.Find(f, "btnCash")).PerformClick())
                .On("OtherPay", f => Cashier.Enter(f, "tbAmount", "60"));
            // Tenders 38.50 from the balance, then 60 in cash against the 50.00 left.
            string ret = Pay(c, "P8850", 8850, "MP8850");
            Assert.Empty(c.Messages);

            Assert.Empty(c.Messages);
            Assert.StartsWith("200\\", ret);
            // 1000 is the 10.00 by which the 60 cash exceeds the 50.00 due; the balance entry
            // records 3850 under type 1 and the cash entry 5000 under type 8.
            Assert.Contains("\\1000\\", ret);
            Assert.Contains("\\1\\3850\\", ret);
            Assert.Contains("\\8\\5000\\", ret);
            lock (_p.Server.Store)
            {
                // 10000 − 3850 = 6150, with one payment row per tender.
                Assert.Equal(6150, _p.Server.Store.members.First(m => m.fCusCode == "MP8850").balance);
                Assert.Equal(2, _p.Server.Store.payments.Count(x => x.fOrderNum == "P8850"));
            }
        }

        /// <summary>
        /// Stored value step shared by several tests: selects the first tender in listBox1 and
        /// opens its dialog.
        /// </summary>
        private static Action<Form> UseStoredValue()
        {
            return f =>
            {
                Cashier.Field<ListBox>(f, "listBox1").SelectedIndex = 0;
                Cashier.Call(f, "listBox1_Click", null, EventArgs.Empty);
            };
        }

        [Fact]
        public void AmountDue_FollowsEachTenderAndDeletion()
        {
            SeedOrder("P2", 8850, 10000);
            var due = new System.Collections.Generic.List<string>();
            Cashier c = new Cashier()
                .On("PayForm", UseStoredValue())
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "20"))
                .On("PayForm", f =>
                {
                    // After 20.00 from the balance, 88.50 − 20 = 68.50 is due; index 0 of listBox2
                    // then opens the IntegrationPay dialog.
                    due.Add(Cashier.Due(f));
                    Cashier.Field<ListBox>(f, "listBox2").SelectedIndex = 0;
                    Cashier.Call(f, "listBox2_Click", null, EventArgs.Empty);
                })
                .On("IntegrationPay", f => Cashier.Enter(f, "tbAmount", "10"))
                .On("PayForm", f =>
                {
                    // 68.50 − 10 = 58.50. Deleting row 0 brings the due back to 68.50, so row 0 is
                    // the 10.00 tender added last, and one row remains.
                    due.Add(Cashier.Due(f));
                    DataGridView grid = Cashier.Field<DataGridView>(f, "dgvPayInfo");
                    grid.Rows[0].Selected = true;
                    // Called with no arguments; it removes the selected grid row and adds its
                    // amount back to the due.
                    Cashier.Call(f, "DeletePayInfoRow");
                    due.Add(Cashier.Due(f));
                    due.Add(grid.Rows.Count.ToString());
                    // Closing without confirming ends Pay; its reply is not checked here.
                    f.Close();
                });
            Pay(c, "P2", 8850, "MP2");

            Assert.Empty(c.Messages);
            Assert.Equal(new[] { "68.50", "58.50", "68.50", "1" }, due);
        }

        [Fact]
        public void RoundOff_TakesTheCentsOffTheAmountDue()
        {
            SeedOrder("P3", 8850, 10000);
            string due = null;
            Cashier c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btML"))
                .On("PayForm", f =>
                {
                    due = Cashier.Due(f);
                    Cashier.Click(f, "btnCash");
                })
                .On("OtherPay", f => Cashier.Enter(f, "tbAmount", "88"));
            string ret = Pay(c, "P3", 8850, "MP3");

            Assert.Equal("88.00", due);
            Assert.StartsWith("200\\", ret);
            // The rounding appears as its own entry, type XX, for the 50 taken off.
            Assert.Contains("\\XX\\50\\抹零", ret);
        }

        [Fact]
        public void Confirm_WithMoneyStillDue_IsRefused()
        {
            SeedOrder("P4", 8850, 10000);
            Cashier c = null;
            // Declared first so that the second step's ready check can read its Messages.
            c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnComfirm"))
                .On("PayForm", f => f.Close(), () => c.Messages.Count > 0);
            string ret = Pay(c, "P4", 8850, "MP4");

            Assert.Equal(new[] { "支付金额不等于应付金额！" }, c.Messages);
            // A refused payment returns an empty status before the first backslash and writes no
            // payment rows.
            Assert.StartsWith("\\", ret);
            lock (_p.Server.Store)
                Assert.DoesNotContain(_p.Server.Store.payments, x => x.fOrderNum == "P4");
        }

        [Fact]
        public void Confirm_ClickedTwice_SettlesOnce()
        {
            SeedOrder("P11", 3000, 10000);
            Exception second = null;
            Cashier c = new Cashier()
                .On("PayForm", UseStoredValue())
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "30"))
                .On("PayForm", f =>
                {
                    // The second confirm must neither throw nor settle again; Record.Exception
                    // catches anything the click raises.
                    Cashier.Click(f, "btnComfirm");
                    second = Record.Exception(() => Cashier.Click(f, "btnComfirm"));
                });
            string ret = Pay(c, "P11", 3000, "MP11");

            Assert.Null(second);
            Assert.Empty(c.Messages);
            Assert.StartsWith("200\\", ret);
            lock (_p.Server.Store)
                Assert.Single(_p.Server.Store.payments, x => x.fOrderNum == "P11");
        }

        [Fact]
        public void AnotherLookupDroppingTheStoredValue_PutsItBackIntoTheAmountDue()
        {
            SeedOrder("P12", 8850, 10000);
            // Coupon CP12 takes 20.00 off but needs 100.00 spent, more than the 88.50 order.
            _p.Seed(new { coupons = new[] { new { fTicketCode = "CP12", fTicketName = "20 off 100", payType = "2", fee = 2000L, fLowMoney = 10000 } } });
            string due = null;
            Cashier c = new Cashier()
                .On("PayForm", UseStoredValue())
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "20"))
                .On("PayForm", f =>
                {
                    // Tab 0 holds the coupon code entry.
                    Cashier.Field<TabControl>(f, "tabControl1").SelectedIndex = 0;
                    Cashier.Find(f, "tbCouponNum").Text = "CP12";
                    Cashier.Click(f, "btnCoupon");
                    // After the refused coupon, 88.50 due and 0 rows show the 20.00 stored value
                    // tender was dropped and its amount added back.
                    due = Cashier.Due(f) + " " + Cashier.Field<DataGridView>(f, "dgvPayInfo").Rows.Count;
                    f.Close();
                });
            Pay(c, "P12", 8850, "MP12");

            Assert.Equal(new[] { "支付金额小于该券最低消费金额，请重新选择" }, c.Messages);
            Assert.Equal("88.50 0", due);
        }

        [Fact]
        public void PayInfoRefused_ClosesTheWindowWithItsMessage()
        {
            SeedOrder("P5", 8850, 10000);
            // Sets the order's status to 1 under the lock. No steps are given, so the window must
            // close by itself after its single message.
            lock (_p.Server.Store)
                _p.Server.Store.orders.First(o => o.fOrderNum == "P5").status = "1";
            Cashier c = new Cashier();
            // Passes no member code.
            string ret = Pay(c, "P5", 8850, "");

            Assert.Single(c.Messages);
            Assert.NotEqual("", c.Messages[0]);
            Assert.StartsWith("\\", ret);
        }

        [Fact]
        public void WalletTenders_AreHandedBackAs5ForWeChatAnd12ForAlipay()
        {
            // Both balances are zero, so only a wallet can pay; the seeded wallets tie each auth
            // code to its channel.
            SeedOrder("P6", 3000, 0);
            SeedOrder("P7", 3000, 0);
            _p.Seed(new
            {
                wallets = new[]
                {
                    new { authCode = "134567890123450006", channel = "wechat", balance = 100000L },
                    new { authCode = "284567890123450007", channel = "alipay", balance = 100000L }
                }
            });
            // btnJalvino opens the scan dialog, and the auth code is typed into its tbAmount box.
            string wechat = Pay(new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnJalvino"))
                .On("ScanPay", f => Cashier.Enter(f, "tbAmount", "134567890123450006")), "P6", 3000, "MP6");
            string alipay = Pay(new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnJalvino"))
                .On("ScanPay", f => Cashier.Enter(f, "tbAmount", "284567890123450007")), "P7", 3000, "MP7");

            // After the ? comes the wallet entry: the auth code, type 5 for WeChat or 12 for
            // Alipay, the 3000 amount and the channel name.
            Assert.Contains("?134567890123450006\\5\\3000\\微信", wechat);
            Assert.Contains("?284567890123450007\\12\\3000\\支付宝", alipay);
        }

        [Fact]
        public void WalletAwaitingTheBuyer_IsQueriedAgainUntilPaid()
        {
            SeedOrder("P9", 2000, 0);
            // This wallet has needPassword set; the payment must still settle and carry the Alipay
            // entry.
            _p.Seed(new { wallets = new[] { new { authCode = "284567890123450009", channel = "alipay", balance = 100000L, needPassword = true } } });
            string ret = Pay(new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnJalvino"))
                .On("ScanPay", f => Cashier.Enter(f, "tbAmount", "284567890123450009")), "P9", 2000, "MP9");

            Assert.StartsWith("200\\", ret);
            Assert.Contains("?284567890123450009\\12\\2000\\支付宝", ret);
        }

        [Fact]
        public void CouponReadByCode_LowersTheAmountDue_AndIsUsedBySettling()
        {
            SeedOrder("P10", 6000, 0);
            // Coupon CP10 is worth 10.00 with a 50.00 minimum, which the 60.00 order meets, so the
            // due drops to 50.00 and is paid exactly in cash.
            _p.Seed(new { coupons = new[] { new { fTicketCode = "CP10", fTicketName = "10 off 50", payType = "2", fee = 1000L, fLowMoney = 5000, fCusCode = "MP10" } } });
            string due = null;
            Cashier c = new Cashier()
                .On("PayForm", f =>
                {
                    Cashier.Field<TabControl>(f, "tabControl1").SelectedIndex = 0;
                    Cashier.Find(f, "tbCouponNum").Text = "CP10";
                    Cashier.Click(f, "btnCoupon");
                    due = Cashier.Due(f);
                    Cashier.Click(f, "btnCash");
                })
                .On("OtherPay", f => Cashier.Enter(f, "tbAmount", "50"));
            string ret = Pay(c, "P10", 6000, "MP10");

            Assert.Equal("50.00", due);
            Assert.Empty(c.Messages);
            // The coupon entry (type 2, 1000) comes before the cash entry (type 8, 5000), in the
            // order tendered.
            Assert.Contains("?CP10\\2\\1000\\优惠券\\8\\8\\5000\\现金", ret);
            // State 2 is what settling must leave on the coupon, unlike the 0 that a release sets.
            lock (_p.Server.Store)
                Assert.Equal("2", _p.Server.Store.coupons.First(x => x.fTicketCode == "CP10").state);
        }
    }
}
