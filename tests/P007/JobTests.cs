/*
 * Drives PaymentMethod's jobs other than taking a payment against the P007 collection's shared
 * platform server: member login and lookup, desk QR printing, coupon release, payment reversal,
 * shop reconciliation, printer choice, and the KzUpdate console entry. Each test seeds records
 * through Platform.Seed and calls one PaymentMethod method. Where that method opens windows, a
 * Cashier scripts them and records the text of each message box. Results are checked in three
 * places: the pipe- or backslash-separated reply string, the files written under PrintDir, and the
 * server's Store, read under its lock.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Command;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>The till's other jobs through PaymentMethod, as KzUpdate starts them.</summary>
    [Collection("P007")]
    public class JobTests
    {
        /// <summary>
        /// Collection fixture shared by every class in the P007 collection, so records seeded here
        /// stay visible to the other test classes too.
        /// </summary>
        private readonly Platform _p;

        public JobTests(Platform p)
        {
            _p = p;
            // Runs before every test, since xUnit builds a new instance per test; the tests below
            // look up this shop, member and desk by S8, M801 and D8.
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S8", fShopName = "Shop 8", pointsPerYuan = 100 } },
                members = new[] { new { fCusCode = "M801", fCusName = "Wang", fPhone = "13900000801", fCardNo = "8800000801", fGradeName = "Silver", balance = 5000L, points = 300L, fRegisterShop = "S8" } },
                desks = new[] { new { shopUniqueId = "S8", cusCode = "D8", deskName = "Table D8" } }
            });
        }

        [Fact]
        public void Login_RefusesAnEmptyPhone_ThenHandsBackTheMember()
        {
            // Two steps on the same login window. The empty phone raises a message box, which Tick
            // records and closes before the second step can match the window again.
            Cashier c = new Cashier()
                .On("PayLoginForm", f => Cashier.Enter(f, "tbPhone", ""))
                .On("PayLoginForm", f => Cashier.Enter(f, "tbPhone", "13900000801"), () => true);
            string ret;
            // The cashier is disposed only after PayLogin returns, so its timer keeps running for
            // as long as the login window is open.
            using (c)
                new PaymentMethod().PayLogin("S8", "", out ret);

            Assert.Equal(new[] { "号码不能为空" }, c.Messages);
            // The reply is pipe-separated: field 0 is the status, fields 3 and 4 the member's code
            // and name, and field 6 the balance exactly as seeded, 5000, with no decimal point.
            string[] fields = ret.Split('|');
            Assert.Equal("200", fields[0]);
            Assert.Equal(new[] { "M801", "Wang" }, fields.Skip(3).Take(2));
            Assert.Equal("5000", fields[6]);
        }

        [Fact]
        public void Member_LooksUpByPhone_AndRefusesAnEmptyOne()
        {
            string ret, empty;
            PaymentMethod pm = new PaymentMethod();
            // No Cashier runs here, so both lookups must answer without opening a window.
            pm.GetMemberInfo("S8", "13900000801", "", out ret);
            pm.GetMemberInfo("S8", "", "", out empty);

            Assert.StartsWith("200|", ret);
            Assert.Contains("|M801|Wang|300|5000|13900000801|", ret);
            // An empty phone comes back as status 1, with the message in field 1 and the remaining
            // fields empty.
            Assert.Equal("1|号码不能为空||", empty);
        }

        [Fact]
        public void PrintDesk_PrintsTheQrCodeAndDeskName()
        {
            string ret;
            // Prints desk D8 of shop S8, passing the desk name through; the output goes to
            // whichever printer initKZConfig last named, here the default Ticket.
            new PaymentMethod().PrintDeskNo("S8", "D8", "4", "Table D8", "", out ret);

            string[] fields = ret.Split('|');
            Assert.Equal("200", fields[0]);
            // Field 3 is the QR code's content, which must point at the local server's port that
            // Platform wrote into WelviVikUser.config.
            Assert.StartsWith("http://127.0.0.1:" + _p.Server.Port + "/", fields[3]);
            // Prints land in PrintDir as files named after the printer: the text as Ticket.txt and
            // the QR image as a Ticket-*.png.
            string ticket = File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt"));
            Assert.Contains("Table D8", ticket);
            Assert.NotEmpty(Directory.GetFiles(_p.PrintDir, "Ticket-*.png"));
        }

        [Fact]
        public void CancelCoupon_ReleasesTheTickedCoupon()
        {
            // A coupon already held on order X801 with state 1; releasing it must set its state
            // back to 0.
            _p.Seed(new { coupons = new[] { new { fTicketCode = "C801", fTicketName = "5 off", payType = "2", fee = 500L, fCusCode = "M801", state = "1", orderNum = "X801" } } });
            // The coupon window lists the member's coupons; ticking the first one and pressing OK
            // picks C801 for release.
            Cashier c = new Cashier().On("CouponPay", f =>
            {
                CheckedListBox list = (CheckedListBox)Cashier.Find(f, "clbCoupon");
                list.SetItemChecked(0, true);
                Cashier.Click(f, "btnOk");
            });
            string ret;
            using (c)
                new PaymentMethod().CancelCuopon("Op", "E01", "M801", "Wang", "13900000801", "S8", "", out ret);

            // The reply is backslash-separated and ends with the coupon after a ?: its code, pay
            // type 2, fee 500 and name.
            Assert.StartsWith("200\\", ret);
            Assert.EndsWith("?C801\\2\\500\\5 off", ret);
            // Read under the Store lock, because the server's request threads write to the same
            // lists.
            lock (_p.Server.Store)
                Assert.Equal("0", _p.Server.Store.coupons.First(x => x.fTicketCode == "C801").state);
        }

        [Fact]
        public void CancelPay_ReversesTheSettlement()
        {
            // Order R802 was settled in full from the account balance (pay type 1, 3000), which
            // left the member at 1000.
            _p.Seed(new
            {
                members = new[] { new { fCusCode = "M802", fCusName = "Zhao", fPhone = "13900000802", balance = 1000L, fRegisterShop = "S8" } },
                orders = new[] { new { fOrderNum = "R802", fShopCode = "S8", amount = 3000L, fCusCode = "M802", status = "1", settlementNo = "N802" } },
                payments = new[] { new { fOrderNumber = "N802", fOrderNum = "R802", fShopCode = "S8", fPayType = "1", fPayName = "账户余额", fCardCode = "1", fFee = 3000L, fCusCode = "M802" } }
            });
            string ret, again;
            PaymentMethod pm = new PaymentMethod();
            // The second, identical reversal must be refused with status 1, so the 3000 is
            // credited only once: 1000 + 3000 = 4000.
            pm.CancelKZPay("S8", "R802", "", "M802", "", "", out ret);
            pm.CancelKZPay("S8", "R802", "", "M802", "", "", out again);

            Assert.StartsWith("200|", ret);
            Assert.StartsWith("1|", again);
            lock (_p.Server.Store)
                Assert.Equal(4000, _p.Server.Store.members.First(m => m.fCusCode == "M802").balance);
        }

        [Fact]
        public void Check_TotalsThePaymentsPerTypeAndPrintsThem()
        {
            // Shop S9 is used only in this test, so its totals come from these three rows alone:
            // cash 1200 + 800 = 2000, shown as 20.00, plus 500 from the balance, 2500 in all,
            // shown as 25.00.
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S9", fShopName = "Shop 9" } },
                payments = new[]
                {
                    new { fOrderNumber = "N901", fOrderNum = "O901", fShopCode = "S9", fPayType = "8", fPayName = "现金", fFee = 1200L },
                    new { fOrderNumber = "N902", fOrderNum = "O902", fShopCode = "S9", fPayType = "8", fPayName = "现金", fFee = 800L },
                    new { fOrderNumber = "N902", fOrderNum = "O902", fShopCode = "S9", fPayType = "1", fPayName = "账户余额", fFee = 500L }
                }
            });
            string shown = null;
            Cashier c = new Cashier().On("CheckMoney", f =>
            {
                // Moves the end of the search range a few minutes past now so that records made at
                // this moment fall inside it, then calls the search handler directly with a null
                // sender.
                Cashier.Field<DateTimePicker>(f, "dtEnd").Value = DateTime.Now.AddMinutes(5);
                Cashier.Call(f, "btnSearch_Click", null, EventArgs.Empty);
                // The panel's controls carry the statement's lines; they are captured before
                // printing and closing.
                shown = string.Join("\n", Cashier.Field<Panel>(f, "plMain").Controls.Cast<Control>().Select(x => x.Text));
                Cashier.Call(f, "btnPrint_Click", null, EventArgs.Empty);
                // Closing the window lets ShopCheckMoney return, after which the using block stops
                // the timer.
                f.Close();
            });
            using (c)
                new PaymentMethod().ShopCheckMoney("S9", "");

            Assert.Contains("25.00", shown);
            Assert.Contains("20.00", shown);
            string ticket = File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt"));
            Assert.Contains("25.00", ticket);
            Assert.Contains("现金", ticket);
        }

        [Fact]
        public void Printer_IsWrittenToTheConfigAndLaterPrintsGoThere()
        {
            PaymentMethod pm = new PaymentMethod();
            string ret;
            try
            {
                // Names Counter as the printer in the config, so the desk print below is written
                // to Counter.txt.
                pm.initKZConfig("Counter", "");
                pm.PrintDeskNo("S8", "D8", "4", "Table D8", "", out ret);
            }
            finally
            {
                // Restores the default Ticket printer even if the print fails, because the config
                // in the working directory is shared by the whole collection and the other tests
                // read Ticket.txt.
                pm.initKZConfig("Ticket", "");
            }

            Assert.Contains("Table D8", File.ReadAllText(Path.Combine(_p.PrintDir, "Counter.txt")));
        }

        [Fact]
        public void KzUpdate_CallsTheNamedJobAndPrintsItsString()
        {
            // Runs KzUpdate.exe under mono with the job name member and key=value arguments; the
            // working directory is this process's, so it reads the config Platform wrote here.
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KzUpdate.exe") + "\" member shop=S8 phone=13900000801")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Environment.CurrentDirectory
            };
            string output;
            using (System.Diagnostics.Process kz = System.Diagnostics.Process.Start(start))
            {
                // Reads all output before waiting, because a child blocked on a full output pipe
                // would never exit; the wait is capped at 60 seconds.
                output = kz.StandardOutput.ReadToEnd();
                Assert.True(kz.WaitForExit(60000));
            }

            // The job prints the reply string unchanged, in the same format that GetMemberInfo
            // returns.
            Assert.StartsWith("200|", output);
            Assert.Contains("|M801|Wang|", output);
        }
    }
}
