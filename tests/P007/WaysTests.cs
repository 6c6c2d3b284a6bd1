/*
 * Drives the payment form through scripted cashier sessions to check discounts, switching between
 * member and normal prices, scan-code refusals, bank card, card reader, other tenders and
 * fast-food verification, and also calls AlipayAPI directly against a local gateway. Most tests
 * seed an order into the shared Platform store with SeedOrder. They then register form steps on a
 * Cashier in the order the forms should open, run Pay, and check the collected amounts due, the
 * shown messages, the returned result string and the server store. The bank and card reader tests
 * set environment variables before the session and clear them afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.Global;
using GarroZo.Model;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>The other payment ways, discounts and devices of PayForm.</summary>
    [Collection("P007")]
    public class WaysTests
    {
        /// <summary>
        /// Supplied by xUnit for the P007 collection, so its server store and print directory are
        /// shared by every test in that collection; this is why each test uses its own order
        /// numbers.
        /// </summary>
        private readonly Platform _p;

        public WaysTests(Platform p)
        {
            _p = p;
        }

        /// <summary>
        /// Seeds shop S11 with the extra pay type 16, a member coded "M"+order with a balance of
        /// 10000, and one order of the given amount, business model and status; amounts are in
        /// cents, so 10000 is shown as "100.00".
        /// </summary>
        private void SeedOrder(string order, long amount, string model = "1", string status = "0")
        {
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S11", fShopName = "Shop 11", otherPayTypes = new[] { new { payType = "16", fPayName = "美团支付" } } } },
                members = new[] { new { fCusCode = "M" + order, fCusName = "Qian", fPhone = "137" + order, fCardNo = "88" + order, balance = 10000L, fRegisterShop = "S11" } },
                orders = new[]
                {
                    new
                    {
                        // G1's normal price is amount-2000 and G2 costs 2000, so the normal total
                        // equals amount; G1's member price is 500 lower and tea has member price
                        // 0, so for amount 8850 the prices are 6850 and 2000 normal, or 6350 and
                        // 2000 member.
                        fOrderNum = order, fShopCode = "S11", fDeskNo = "B1", fTaskNum = "T" + order, fBusinessModel = model, amount, status,
                        goods = new[] { new { fGoodsNum = "G1", fGoodsName = "Noodles", fGoodsPrice = (int)amount - 2000, fVipPrice = (int)amount - 2500, fGoodsCount = 1.0 },
                                        new { fGoodsNum = "G2", fGoodsName = "Tea", fGoodsPrice = 2000, fVipPrice = 0, fGoodsCount = 1.0 } }
                    }
                }
            });
        }

        /// <summary>
        /// Every session pays at shop S11 and desk B1 with an empty third argument, so the tests
        /// differ only in order, fee, member code and business model.
        /// </summary>
        private static string Pay(Cashier cashier, string order, long fee, string cusCode, string model = "1")
        {
            return cashier.Pay("S11", "B1", "", order, fee, cusCode, model);
        }

        [Fact]
        public void Discount_WithinBounds_LowersTheAmountDueByThePlatformsAnswer_RepriceDropsIt()
        {
            // Order of 10000 cents is due as "100.00" before any discount.
            SeedOrder("W1", 10000);
            var due = new List<string>();
            // Entering 10 is rejected with the range message, and the second zhekouPay step then
            // enters 9, which brings 100.00 down to 90.00; the PayForm step records the due amount
            // before and after clicking button1.
            Cashier c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btzhekou"))
                .On("zhekouPay", f => Cashier.Enter(f, "tbDiscount", "10"))
                .On("zhekouPay", f => Cashier.Enter(f, "tbDiscount", "9"), () => true)
                .On("PayForm", f =>
                {
                    due.Add(Cashier.Due(f));
                    // button1 undoes the discount, which is why the second recorded amount is back
                    // at "100.00".
                    Cashier.Click(f, "button1");
                    due.Add(Cashier.Due(f));
                    f.Close();
                });
            Pay(c, "W1", 10000, "MW1");

            // Exactly one message is shown, the range message for the rejected 10, and the
            // accepted 9 adds none.
            Assert.Equal(new[] { "请输入0.1到9.9之间的折扣" }, c.Messages);
            Assert.Equal(new[] { "90.00", "100.00" }, due);
        }

        [Fact]
        public void PriceToggle_SwitchesBetweenMemberAndNormalPrices()
        {
            // With 8850 the member total is 6350+2000=8350 and the normal total is 6850+2000=8850.
            SeedOrder("W2", 8850);
            var due = new List<string>();
            Cashier c = new Cashier().On("PayForm", f =>
            {
                // The first click switches to member prices (83.50) and the second switches back
                // to normal prices (88.50), so the toggle goes both ways.
                Cashier.Click(f, "zhengchangpay");
                due.Add(Cashier.Due(f));
                Cashier.Click(f, "zhengchangpay");
                due.Add(Cashier.Due(f));
                f.Close();
            });
            Pay(c, "W2", 8850, "MW2");

            Assert.Empty(c.Messages);
            Assert.Equal(new[] { "83.50", "88.50" }, due);
        }

        [Fact]
        public void ScanCodeRefused_LeavesTheAmountDueAndShowsThePlatformsMessage()
        {
            SeedOrder("W3", 5000);
            var due = new List<string>();
            // Declared before it is assigned so the condition lambda on the ScanPay close step can
            // read c.Messages.
            Cashier c = null;
            // The scan form gets an entered code and is closed only once the platform's refusal
            // has been shown; PayForm then records the due amount and the number of sub-payments.
            c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnJalvino"))
                .On("ScanPay", f => Cashier.Enter(f, "tbAmount", "139999999999999999"))
                .On("ScanPay", f => f.Close(), () => c.Messages.Count > 0)
                .On("PayForm", f =>
                {
                    due.Add(Cashier.Due(f));
                    // Reads the private list of sub-payments; a count of 0 proves the refused scan
                    // added no partial payment.
                    due.Add(Cashier.Field<List<PaySubInfoList>>(f, "_fPaySubInfoList").Count.ToString());
                    f.Close();
                });
            Pay(c, "W3", 5000, "MW3");

            Assert.Single(c.Messages);
            Assert.Contains("付款码无效", c.Messages[0]);
            // 5000 cents stays due as "50.00" after the refusal.
            Assert.Equal(new[] { "50.00", "0" }, due);
        }

        [Fact]
        public void BankCard_ChargesWhatIsStillDueAfterStoredValue_AndTheTicketListsBoth_ADeclineLeavesItUnpaid()
        {
            SeedOrder("W4", 9000);
            SeedOrder("W5", 6000);
            Environment.SetEnvironmentVariable("KZ_BANK_DECLINE", "余额不足");
            string dueAfterDecline = null;
            Cashier declined = null;
            // Opens the bank form, presses OK, closes the form once the decline message is shown,
            // and records what PayForm still asks for.
            declined = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btBanck"))
                .On("BanckPay", f => Cashier.Click(f, "btnOk"))
                .On("BanckPay", f => f.Close(), () => declined.Messages.Count > 0)
                .On("PayForm", f =>
                {
                    dueAfterDecline = Cashier.Due(f);
                    f.Close();
                });
            // W5's due of 6000 stays "60.00" after the decline, and the returned string starts
            // with a backslash instead of a success code.
            string no = Pay(declined, "W5", 6000, "MW5");
            Environment.SetEnvironmentVariable("KZ_BANK_DECLINE", null);

            string cardAmount = null;
            Cashier c = new Cashier()
                .On("PayForm", f =>
                {
                    // Selecting the first pay way in listBox1 and calling its click handler opens
                    // the account-balance form, where 30 of the 90 due is taken.
                    Cashier.Field<ListBox>(f, "listBox1").SelectedIndex = 0;
                    Cashier.Call(f, "listBox1_Click", null, EventArgs.Empty);
                })
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "30"))
                .On("PayForm", f => Cashier.Click(f, "btBanck"))
                .On("BanckPay", f =>
                {
                    // The bank form is expected to hold what is still due, 90-30=60, in a
                    // read-only box; " editable" would be appended if the box could be edited,
                    // which would fail the assertion.
                    TextBox box = (TextBox)Cashier.Find(f, "tbAmount");
                    cardAmount = box.Text + (box.ReadOnly ? "" : " editable");
                    Cashier.Click(f, "btnOk");
                });
            string ret = Pay(c, "W4", 9000, "MW4");

            Assert.Equal(new[] { "余额不足" }, declined.Messages);
            Assert.Equal("60.00", dueAfterDecline);
            Assert.StartsWith("\\", no);
            Assert.Empty(c.Messages);
            Assert.Equal("60.00", cardAmount);
            // A successful payment returns "200\支付成功" at the start of the result string.
            Assert.StartsWith("200\\支付成功", ret);
            // The result lists pay type 1 for 3000 from the account balance and type 7 for 6000 on
            // the bank card, 3000+6000 matching the 9000 order.
            Assert.Contains("?1\\1\\3000\\账户余额\\6222020000000001\\7\\6000\\银联卡", ret);
            // The ticket file can hold several receipts, so only the part after the last member
            // receipt heading is checked for W4.
            string ticket = File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt"));
            Assert.Contains("W4", ticket.Split(new[] { "会员支付凭证" }, StringSplitOptions.None).Last());
            Assert.Contains("银联卡", ticket);
            Assert.Contains("账户余额", ticket);
            // The server store is shared with the running platform, so it is locked while its
            // payments are read.
            lock (_p.Server.Store)
            {
                Assert.DoesNotContain(_p.Server.Store.payments, x => x.fOrderNum == "W5");
                var paid = _p.Server.Store.payments.Where(x => x.fOrderNum == "W4").ToList();
                // Both W4 payments carry one payment number, and W5's declined attempt left no
                // payment row.
                Assert.Single(paid.Select(x => x.fOrderNumber).Distinct());
                Assert.Equal(new[] { "1:3000", "7:6000" }, paid.Select(x => x.fPayType + ":" + x.fFee));
            }
        }

        [Fact]
        public void CardReader_ReadsTheMemberCard_AndAMissingCardIsReported()
        {
            SeedOrder("W6", 5000);
            string member = null;
            Cashier c = null;
            c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnCoupon"))
                .On("PayForm", f =>
                {
                    // Resolves to "8806", the card number of member MW6; the member is seeded with
                    // that card just before the second click.
                    Environment.SetEnvironmentVariable("KZ_CARD_NUMBER", "88W6".Replace("W", "0"));
                    _p.Seed(new { members = new[] { new { fCusCode = "MW6", fCardNo = "8806" } } });
                    Cashier.Click(f, "btnCoupon");
                    member = Cashier.Field<Label>(f, "lbcusNo").Text;
                    f.Close();
                }, () => c.Messages.Count > 0);
            // Cleared before the session so the first click finds no card; the finally block
            // clears it again because the step sets it during the session.
            Environment.SetEnvironmentVariable("KZ_CARD_NUMBER", null);
            try
            {
                // An empty member code leaves the member to be found by the card reader.
                Pay(c, "W6", 5000, "");
            }
            finally
            {
                Environment.SetEnvironmentVariable("KZ_CARD_NUMBER", null);
            }

            // Only the missing-card message appears, since the second read finds card 8806.
            Assert.Equal(new[] { "请放卡" }, c.Messages);
            // lbcusNo shows MW6, proving the card number read was matched to the seeded member.
            Assert.Equal("MW6", member);
        }

        [Fact]
        public void OtherTender_PartThenRest_SettlesWithBoth()
        {
            // 5000 due; 20 is paid with the other tender first, leaving 30.00, and the second
            // CustomPay step pays the remaining 30.
            SeedOrder("W7", 5000);
            string due = null;
            Cashier c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btOther"))
                .On("CustomPay", f => Cashier.Enter(f, "tbAmount", "20"))
                .On("PayForm", f =>
                {
                    due = Cashier.Due(f);
                    Cashier.Click(f, "btOther");
                })
                .On("CustomPay", f => Cashier.Enter(f, "tbAmount", "30"));
            string ret = Pay(c, "W7", 5000, "MW7");

            Assert.Equal("30.00", due);
            Assert.StartsWith("200\\", ret);
            // Both parts are listed with pay type 16 and the shop's pay name: 2000 then 3000.
            Assert.Contains("?16\\16\\2000\\美团支付\\16\\16\\3000\\美团支付", ret);
        }

        [Fact]
        public void FastFoodVerification_PicksThePaidOrderAndVerifiesIt_DetailsShowTheGoods()
        {
            // W8 is a fast-food order (model "2") with status "1"; W9 is the fast-food order being
            // paid, with status "0".
            SeedOrder("W8", 4000, "2", "1");
            SeedOrder("W9", 4000, "2");
            // W8 is given W9's member so that it can be offered for verification in W9's session.
            lock (_p.Server.Store)
                _p.Server.Store.orders.First(o => o.fOrderNum == "W8").fCusCode = "MW9";
            int goods = -1;
            Cashier c = new Cashier()
                .On("PayForm", f => Cashier.Click(f, "btnDetail"))
                .On("GoodsInfoForm", f =>
                {
                    goods = Cashier.Field<DataGridView>(f, "dataGridGoods").Rows.Count;
                    f.Close();
                })
                .On("PayForm", f => Cashier.Click(f, "btnhexiao"))
                .On("ChooseQuickGood", f =>
                {
                    DataGridView grid = Cashier.Field<DataGridView>(f, "dataGridGoods");
                    // Picks the W8 row by its first cell and confirms it.
                    grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "W8").Selected = true;
                    Cashier.Click(f, "btnOK");
                });
            string ret = Pay(c, "W9", 4000, "MW9", "2");

            Assert.Equal(new string[0], c.Messages);
            // Done counts the steps that ran; 4 means the details form and the verification form
            // both opened and all four steps were used.
            Assert.Equal(4, c.Done);
            Assert.True(goods > 0);
            Assert.StartsWith("200\\", ret);
            // The W8 order in the store is marked verified after the session.
            lock (_p.Server.Store)
                Assert.True(_p.Server.Store.orders.First(o => o.fOrderNum == "W8").verified);
        }

        [Fact]
        public void Alipay_PaysQueriesAndRefundsThroughTheGatewaySetting()
        {
            // A fresh 2048-bit RSA pair: the private key is written where the application reads
            // its PEM file, and the public key is registered with the local gateway for app A11.
            RsaKeyPairGenerator gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = gen.GenerateKeyPair();
            string pemFile = Path.Combine(Application.StartupPath, "rsa_private_key.pem");
            File.WriteAllText(pemFile, Pem(pair.Private));
            AlipayGateway.Gateway gw = new AlipayGateway.Gateway();
            gw.Store.apps.Add(new AlipayGateway.App { app_id = "A11", publicKey = Pem(pair.Public) });
            // The buyer starts with a balance of 100, and the pay and refund amounts below are
            // checked against it.
            gw.Store.buyers.Add(new AlipayGateway.Buyer { auth_code = "281111111111111111", buyer_logon_id = "buyer@x", balance = 100m });
            // The gateway listens on a free port, and AlipayConfig points the API at it with app
            // id A11.
            gw.Start(PlatformStub.PlatformServer.FreePort());
            GlobalResource.AlipayConfig = new Dictionary<string, string> { { "Appid", "A11" }, { "GatewayUrl", gw.GatewayUrl } };
            try
            {
                PayModel model = new PayModel();
                model.alipayPayConfigInfo.fAppId = "A11";
                Hashtable paid = new Hashtable(), queried = new Hashtable(), refunded = new Hashtable(), refused = new Hashtable();
                // Pays 12.5 with the buyer's code, queries AL1 and refunds 2.5 of it by the
                // gateway's trade number, so the balance ends at 100-12.5+2.5=90.
                Assert.True(AlipayAPI.CreateAliOrder(new Order { fOrderNum = "AL1" }, model, 12.5m, "281111111111111111", paid));
                Assert.True(AlipayAPI.QueryAliOrder("AL1", model, queried));
                Assert.True(AlipayAPI.CreateAliRefund((string)paid["TRADE_NO"], "RF1", 2.5m, refunded));
                // A code the gateway does not know is refused, and the result table's MESSAGE is
                // "FAIL".
                Assert.False(AlipayAPI.CreateAliOrder(new Order { fOrderNum = "AL2" }, model, 1m, "289999999999999999", refused));

                Assert.Equal("AL1", queried["OUT_TRADE_NO"]);
                Assert.Equal("FAIL", refused["MESSAGE"]);
                Assert.Equal(90m, gw.Store.buyers[0].balance);
            }
            finally
            {
                // Stopping the gateway and deleting the key file run even when an assertion fails.
                gw.Stop();
                File.Delete(pemFile);
            }
        }

        /// <summary>
        /// Writes a BouncyCastle key as PEM text; the PemWriter is flushed so everything it
        /// buffered reaches the StringWriter before the text is read.
        /// </summary>
        private static string Pem(object key)
        {
            StringWriter w = new StringWriter();
            PemWriter pem = new PemWriter(w);
            pem.WriteObject(key);
            pem.Writer.Flush();
            return w.ToString();
        }
    }
}
