using System;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Command;
using Xunit;

namespace Till.Tests.P007
{
    [Collection("P007")]
    public class PayTests
    {
        private readonly Platform _p;

        public PayTests(Platform p)
        {
            _p = p;
        }

        private void SeedOrder(string order, long amount, long balance)
        {
            _p.Seed(new
            {
                shops = new[] { new { shopUniqueId = "S7", fShopName = "Shop 7", pointsPerYuan = 100 } },
                members = new[] { new { fCusCode = "M" + order, fCusName = "Li", fPhone = "139" + order, fGradeName = "Gold", balance, points = 5000L, fRegisterShop = "S7" } },
                orders = new[] { new { fOrderNum = order, fShopCode = "S7", fDeskNo = "A1", fTaskNum = "T" + order, amount } }
            });
        }

        private static string Pay(Cashier cashier, string order, long fee, string cusCode)
        {
            PaymentMethod pm = new PaymentMethod();
            pm.CreatePaymentMethod();
            pm.AddOrder("Op", "E01", cusCode, "Li", "", fee, fee, order, "", "S7", "A1", "", "T" + order, "1");
            string ret;
            using (cashier)
                pm.StartPay(out ret);
            return ret;
        }

        [Fact]
        public void Pay_StoredValueThenCash_SettlesAndLowersBalance()
        {
            SeedOrder("P8850", 8850, 10000);
            Cashier c = new Cashier()
                .On("PayForm", f =>
                {
                    ListBox lb = Cashier.Field<ListBox>(f, "listBox1");
                    lb.SelectedIndex = 0;
                    Cashier.Call(f, "listBox1_Click", null, EventArgs.Empty);
                })
                .On("AccountPay", f => Cashier.Enter(f, "tbAmount", "38.50"))
                .On("PayForm", f => ((Button)Cashier.Find(f, "btnCash")).PerformClick())
                .On("OtherPay", f => Cashier.Enter(f, "tbAmount", "60"));
            string ret = Pay(c, "P8850", 8850, "MP8850");
            Console.WriteLine("RET " + ret + " MSG " + string.Join(";", c.Messages));

            Assert.Empty(c.Messages);
            Assert.StartsWith("200\\", ret);
            Assert.Contains("\\1000\\", ret);
            Assert.Contains("\\1\\3850\\", ret);
            Assert.Contains("\\8\\5000\\", ret);
            lock (_p.Server.Store)
            {
                Assert.Equal(6150, _p.Server.Store.members.First(m => m.fCusCode == "MP8850").balance);
                Assert.Equal(2, _p.Server.Store.payments.Count(x => x.fOrderNum == "P8850"));
            }
        }
    }
}
