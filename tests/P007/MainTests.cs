using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using GarroZo.Command;
using GarroZo.MelnoRo;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>The operator's main window and the functions it opens.</summary>
    [Collection("P007")]
    public class MainTests
    {
        private readonly Platform _p;

        public MainTests(Platform p)
        {
            _p = p;
        }

        [Fact]
        public void Main_RechargeCheckPrintsAndExports_PackageCardIsTakenBack()
        {
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S10", fShopName = "Shop 10" } },
                members = new[] { new { fCusCode = "M1001", fCusName = "Sun", fPhone = "13900001001", points = 500L, fRegisterShop = "S10" } },
                payments = new[]
                {
                    new { fOrderNumber = "N1001", fOrderNum = "O1001", fShopCode = "S10", fPayType = "8", fPayName = "现金", fFee = 3000L, fOrderType = "4" },
                    new { fOrderNumber = "N1002", fOrderNum = "O1002", fShopCode = "S10", fPayType = "1", fPayName = "账户余额", fFee = 1500L, fOrderType = "4" }
                },
                packageCards = new[]
                {
                    new { fCardCode = "PC10", fDarkCode = "D10", fCusCode = "M1001", fPackageCode = "P10", fTicketName = "Ten lunches", fShopCode = "S10",
                          fShopUserCode = "E01", fShopUserName = "Han", fMainId = "PM10", fOrderNum = "PO10", fPrice = 20000L, fIntegral = 200L, fOldee = 25000L, fee = 15000L }
                }
            });
            string xlsx = Path.Combine(_p.PrintDir, "check.xlsx");
            string statement = null, plan = null;
            Cashier c = new Cashier()
                .On("MainForm", f =>
                {
                    Cashier.Click(f, "btCheckMoney");
                    Control check = ((MainForm)f).Current;
                    Cashier.Field<DateTimePicker>(check, "dtEnd").Value = DateTime.Now.AddMinutes(5);
                    Cashier.Call(check, "btnSearch_Click", null, EventArgs.Empty);
                    statement = string.Join("\n", Cashier.Field<Panel>(check, "plMain").Controls.Cast<Control>().Select(x => x.Text));
                    Cashier.Call(check, "btnPrint_Click", null, EventArgs.Empty);
                    Cashier.Call(check, "btnExport_Click", null, EventArgs.Empty);

                    Cashier.Click(f, "btnRePackage");
                    Control back = ((MainForm)f).Current;
                    Cashier.Find(back, "tbCard").Text = "PC10";
                    Cashier.Call(back, "btnReadCard_Click", null, EventArgs.Empty);
                    Control box = Cashier.Find(back, "groupBox1");
                    box.Controls.OfType<Button>().First(b => b.Text == "套餐详情").PerformClick();
                    box.Controls.OfType<Button>().First(b => b.Text == "营销明细").PerformClick();
                    Cashier.Find(back, "tbCash").Text = "150.00";
                    Cashier.Find(back, "tbjifen").Text = "100";
                    Cashier.Call(back, "btnConfirm_Click", null, EventArgs.Empty);
                    f.Close();
                })
                .On("DialogForm", f =>
                {
                    f.Controls.OfType<ComboBox>().First(b => b.Text == "门店收银对账").Text = xlsx;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                })
                .On("WDCardBackPlan", f =>
                {
                    plan = f.Text;
                    f.Close();
                })
                .On("UCMarketingDetail", f => f.Close());
            using (c)
                new PaymentMethod().ChangeConfig("Han", "E01", "S10", "", "");

            Assert.Equal(new string[0], c.Messages.Where(m => m != "确认打印"));
            Assert.Equal(4, c.Done);
            Assert.Contains("45.00", statement);
            Assert.Contains("收银对账", File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt")));
            using (XLWorkbook book = new XLWorkbook(xlsx))
            {
                Assert.Equal("收银对账单", book.Worksheet(1).Cell(1, 1).GetString());
                Assert.Equal("Shop 10", book.Worksheet(1).Cell(2, 2).GetString());
            }
            Assert.Contains("Ten lunches", plan);
            lock (_p.Server.Store)
                Assert.Equal("1", _p.Server.Store.packageCards.First(x => x.fCardCode == "PC10").state);
        }
    }
}
