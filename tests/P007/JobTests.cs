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
        private readonly Platform _p;

        public JobTests(Platform p)
        {
            _p = p;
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
            Cashier c = new Cashier()
                .On("PayLoginForm", f => Cashier.Enter(f, "tbPhone", ""))
                .On("PayLoginForm", f => Cashier.Enter(f, "tbPhone", "13900000801"), () => true);
            string ret;
            using (c)
                new PaymentMethod().PayLogin("S8", "", out ret);

            Assert.Equal(new[] { "号码不能为空" }, c.Messages);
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
            pm.GetMemberInfo("S8", "13900000801", "", out ret);
            pm.GetMemberInfo("S8", "", "", out empty);

            Assert.StartsWith("200|", ret);
            Assert.Contains("|M801|Wang|300|5000|13900000801|", ret);
            Assert.Equal("1|号码不能为空||", empty);
        }

        [Fact]
        public void PrintDesk_PrintsTheQrCodeAndDeskName()
        {
            string ret;
            new PaymentMethod().PrintDeskNo("S8", "D8", "4", "Table D8", "", out ret);

            string[] fields = ret.Split('|');
            Assert.Equal("200", fields[0]);
            Assert.StartsWith("http://127.0.0.1:" + _p.Server.Port + "/", fields[3]);
            string ticket = File.ReadAllText(Path.Combine(_p.PrintDir, "Ticket.txt"));
            Assert.Contains("Table D8", ticket);
            Assert.NotEmpty(Directory.GetFiles(_p.PrintDir, "Ticket-*.png"));
        }
    }
}
