/*
 * Drives the operator's main window, opened by PaymentMethod.ChangeConfig, through reconciliation,
 * package-card return and package query. Each test scripts a Cashier in which one MainForm step
 * does most of the work. Because _next advances before a step's action runs, later steps for the
 * save dialog, plan and detail windows can fire while that first action is still waiting inside a
 * window it opened. Outcomes are read from captured control text, message box texts, the printed
 * and exported files under PrintDir, and the Store under its lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using GarroZo.Command;
using Xunit;

namespace Till.Tests.P007
{
    /// <summary>The operator's main window and the functions it opens.</summary>
    [Collection("P007")]
    public class MainTests
    {
        /// <summary>
        /// Collection fixture shared with the other P007 classes; each test here seeds its own shop
        /// S10 records.
        /// </summary>
        private readonly Platform _p;

        public MainTests(Platform p)
        {
            _p = p;
        }

        [Fact]
        public void Main_ButtonsLieInTheWindow_RechargeCheckPrintsAndExports_PackageCardIsTakenBack_WithItsPlanAndRewards()
        {
            // Two payments of order type 4, cash 3000 and balance 1500, total 4500, which the
            // statement must show as 45.00. The package card has two plan items and twelve reward
            // rows: row i gets type i, except row 11, which gets type 12.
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
                          fShopUserCode = "E01", fShopUserName = "Han", fMainId = "PM10", fOrderNum = "PO10", fPrice = 20000L, fIntegral = 200L, fOldee = 25000L, fee = 15000L,
                          projects = new[] { new { fGoodName = "Set lunch" }, new { fGoodName = "Soup" } },
                          rewards = Enumerable.Range(1, 12).Select(i => new { fExecLogId = i.ToString(), fRewardType = i == 11 ? "12" : i.ToString(), fRewardValue = "100" }) }
                }
            });
            // The export's target path, which the DialogForm step types into the save dialog.
            string xlsx = Path.Combine(_p.PrintDir, "check.xlsx");
            string statement = null, plan = null, phone = null, pages = null, types = null;
            // Collects the names of buttons whose area does not lie wholly inside the main
            // window's client area.
            var outside = new List<string>();
            Cashier c = new Cashier()
                .On("MainForm", f =>
                {
                    foreach (string name in new[] { "btnRecharge", "btnPackageSale", "btnPackageQuery", "btnRePackage", "btCheckMoney" })
                    {
                        Control b = Cashier.Find(f, name);
                        // Each button's rectangle is converted to screen coordinates and back into
                        // the form's client coordinates, which accounts for buttons nested inside
                        // panels.
                        if (!f.ClientRectangle.Contains(f.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))))
                            outside.Add(name);
                    }
                    // Opening reconciliation places a UCCheckMoney control inside the main window,
                    // so it is found by name rather than matched as a form.
                    Cashier.Click(f, "btCheckMoney");
                    Control check = Cashier.Find(f, "UCCheckMoney");
                    Cashier.Field<DateTimePicker>(check, "dtEnd").Value = DateTime.Now.AddMinutes(5);
                    Cashier.Call(check, "btnSearch_Click", null, EventArgs.Empty);
                    statement = string.Join("\n", Cashier.Field<Panel>(check, "plMain").Controls.Cast<Control>().Select(x => x.Text));
                    Cashier.Call(check, "btnPrint_Click", null, EventArgs.Empty);
                    // Export opens the save dialog, which the DialogForm step handles while this
                    // call waits.
                    Cashier.Call(check, "btnExport_Click", null, EventArgs.Empty);

                    // Back returns to the main buttons so that the package return can be opened.
                    Cashier.Click(f, "btnBack");
                    Cashier.Click(f, "btnRePackage");
                    Control back = Cashier.Find(f, "UCWDCardBack");
                    Cashier.Find(back, "tbCard").Text = "PC10";
                    Cashier.Call(back, "btnReadCard_Click", null, EventArgs.Empty);
                    // Reading card PC10 fills in the owner's phone; the label and value are joined
                    // as the caption reads.
                    phone = Cashier.Find(back, "label2").Text + " " + Cashier.Find(back, "tbNum").Text;
                    Control box = Cashier.Find(back, "groupBox1");
                    // The first button opens the plan window and the second opens the marketing
                    // detail window; each is handled and closed by its own step further down the
                    // list.
                    box.Controls.OfType<Button>().First(b => b.Text == "套餐详情").PerformClick();
                    box.Controls.OfType<Button>().First(b => b.Text == "营销明细").PerformClick();
                    // Takes the card back against 150.00 in cash and 100 points.
                    Cashier.Find(back, "tbCash").Text = "150.00";
                    Cashier.Find(back, "tbjifen").Text = "100";
                    Cashier.Call(back, "btnConfirm_Click", null, EventArgs.Empty);
                    f.Close();
                })
                .On("DialogForm", f =>
                {
                    // Finds the save dialog's combo box by the proposed file name it shows and
                    // overwrites it with the xlsx path.
                    f.Controls.OfType<ComboBox>().First(b => b.Text == "门店收银对账").Text = xlsx;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                })
                .On("WDCardBackPlan", f =>
                {
                    // Captures the window caption and the first column of every plan row.
                    plan = f.Text + ": " + string.Join(", ", ((DataGridView)Cashier.Find(f, "dgvPlan")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                    f.Close();
                })
                .On("UCMarketingDetail", f =>
                {
                    DataGridView grid = Cashier.Field<DataGridView>(f, "dataInvincibleCardPlanDetail");
                    // Column 3 holds the reward type's name; the expected ten names mean the first
                    // page holds the rows of types 1 to 10, in the order seeded.
                    types = string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                    Cashier.Call(f, "lbNext_Click", null, EventArgs.Empty);
                    // After one next-page click, reads the page count and the last row's id:
                    // twelve rows make two pages, and the last row is id 12.
                    pages = Cashier.Field<Label>(f, "lbSumCount").Text + " " + grid.Rows[grid.Rows.Count - 1].Cells[1].Value;
                    f.Close();
                });
            using (c)
                new PaymentMethod().ChangeConfig("Han", "E01", "S10", "", "");

            Assert.Empty(outside);
            // Any message box other than the print confirmation fails the test.
            Assert.Equal(new string[0], c.Messages.Where(m => m != "确认打印"));
            // All four steps must have run, so each window in the list was reached.
            Assert.Equal(4, c.Done);
            Assert.Contains("45.00", statement);
            Assert.Contains("收银对账", File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt")));
            using (XLWorkbook book = new XLWorkbook(xlsx))
            {
                // The exported sheet has the title in A1 and the shop name in B2.
                Assert.Equal("收银对账单", book.Worksheet(1).Cell(1, 1).GetString());
                Assert.Equal("Shop 10", book.Worksheet(1).Cell(2, 2).GetString());
            }
            Assert.Equal("套餐方案 Ten lunches: Set lunch, Soup", plan);
            Assert.Equal("手机号 13900001001", phone);
            Assert.Equal("积分,优惠券,金额,项目券,红包,营业员奖励,随机红包奖励,套餐奖励,促销员商品提成,会员商品提成", types);
            Assert.Equal("共2页 12", pages);
            // State 1 on PC10 is what the confirmed return must leave on the card.
            lock (_p.Server.Store)
                Assert.Equal("1", _p.Server.Store.packageCards.First(x => x.fCardCode == "PC10").state);
        }

        [Fact]
        public void Main_PackageReturn_ALoneDotAsCash_IsRefusedAsAnAmount()
        {
            // A card with no owner, carrying only what the read and the amount check need.
            _p.Seed(new { packageCards = new[] { new { fCardCode = "PC12", fDarkCode = "D12", fTicketName = "Five teas", fShopCode = "S10", fPrice = 5000L, fee = 5000L } } });
            Exception confirm = null;
            Cashier c = new Cashier().On("MainForm", f =>
            {
                Cashier.Click(f, "btnRePackage");
                Control back = Cashier.Find(f, "UCWDCardBack");
                Cashier.Find(back, "tbCard").Text = "PC12";
                Cashier.Call(back, "btnReadCard_Click", null, EventArgs.Empty);
                // A lone dot must be refused with the amount-format message rather than failing as
                // a number parse.
                Cashier.Find(back, "tbCash").Text = ".";
                // Call goes through reflection, so a handler exception would arrive wrapped;
                // recording it lets the assertion below report it after the window has closed.
                confirm = Record.Exception(() => Cashier.Call(back, "btnConfirm_Click", null, EventArgs.Empty));
                f.Close();
            });
            using (c)
                new PaymentMethod().ChangeConfig("Han", "E01", "S10", "", "");

            Assert.Null(confirm);
            Assert.Equal(new[] { "金额格式为0.00" }, c.Messages);
        }

        [Fact]
        public void Main_PackageQuery_ShowsTheCardsPackage_AnUnknownCodeShowsTheRefusal()
        {
            // Card PC11 has fee 12000 and start and end stamps in yyyyMMdd form, which must show
            // as 120.00 and a dashed from-to range.
            _p.Seed(new
            {
                packageCards = new[] { new { fCardCode = "PC11", fDarkCode = "D11", fTicketName = "Ten dinners", fShopCode = "S10", fee = 12000L, fStartTime = "20260101", fEndTime = "20271231" } }
            });
            string row = null;
            Cashier c = new Cashier()
                .On("MainForm", f =>
                {
                    Cashier.Click(f, "btnPackageQuery");
                    // An unknown code comes first and must raise only the not-found message; the
                    // real card then opens the detail window.
                    Cashier.Find(f, "tbCode").Text = "X404";
                    Cashier.Click(f, "btnQuery");
                    Cashier.Find(f, "tbCode").Text = "PC11";
                    Cashier.Click(f, "btnQuery");
                    f.Close();
                })
                .On("QueryCusPackageDetail", f =>
                {
                    DataGridViewRow r = Cashier.Field<DataGridView>(f, "dataInvincibleCardPlanDetail").Rows[0];
                    // Joins every cell of the first detail row: the name, the fee divided by 100
                    // with two decimals, and the validity range.
                    row = string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(x => x.Value));
                    f.Close();
                });
            using (c)
                new PaymentMethod().ChangeConfig("Han", "E01", "S10", "", "");

            Assert.Equal(new[] { "未找到套餐卡" }, c.Messages);
            Assert.Equal("Ten dinners|120.00|2026-01-01至2027-12-31", row);
        }
    }
}
