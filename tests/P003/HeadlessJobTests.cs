using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using QuariRel;
using Xunit;

namespace Till.Tests.P003
{
    /// <summary>
    /// The headless jobs, each from the program's start against the relay stand-in, read back
    /// from the result INI the till reads.
    /// </summary>
    public class HeadlessJobTests
    {
        private static string Flow()
        {
            return new Random().Next(100000, 999999).ToString();
        }

        // only_pay (5): a fresh order number, the relay's reply codes copied into the result.
        [Theory]
        [InlineData("101111111111111111", "1", "SUCCESS", "")]
        [InlineData("121111111111111111", "0", "FAIL", "USERPAYING")]
        [InlineData("151111111111111111", "0", "FAIL", "NOTENOUGH")]
        public void OnlyPayCopiesTheRelayReply(string authCode, string tradeFlag, string resultCode, string errCode)
        {
            var flow = Flow();
            var dir = Relay.NewDir("interface_type", "5", "auth_code", authCode, "branch_no", "007", "flow_no", flow, "sell_way", "A");
            // A result left by an earlier run is removed before anything else.
            SIIniFile.SetLocalSysParam("Wxpay", "stale", "1", Path.Combine(dir, GParam.ResultIniName));

            Relay.Run(dir, Relay.Args("from-the-till"));

            var no = Relay.Result(dir, "out_trade_no");
            Assert.StartsWith("00000000007" + flow, no);
            Assert.Equal(tradeFlag, Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(resultCode, Relay.Result(dir, "result_code"));
            Assert.Equal(errCode, Relay.Result(dir, "err_code"));
            Assert.Equal("", Relay.Result(dir, "stale"));
            Assert.NotEqual("", Relay.Result(dir, "checkTime", GParam.IniSectionName));
            var order = Relay.Orders().ContainsKey(no) ? Relay.Orders()[no] : null;
            Assert.Equal(tradeFlag == "1" ? order["transaction_id"] : "", Relay.Result(dir, "transaction_id"));
        }

        // pay_scan_barcode (2): the unified order is reported as soon as it exists, with its QR image.
        [Fact]
        public void ScanBarcodeCreatesTheOrderAndItsQrImage()
        {
            var dir = Relay.NewDir("interface_type", "2", "branch_no", "007", "flow_no", Flow(), "sell_way", "A");

            Relay.Run(dir, Relay.Args(""));

            var no = Relay.Result(dir, "out_trade_no");
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(Relay.Orders()[no]["code_url"], Relay.Result(dir, "code_url"));
            Assert.Equal("baidu.com", Relay.Orders()[no]["notify_url"]);
            using (var img = Image.FromFile(Path.Combine(dir, "wx_qrcode", no + ".jpg")))
            {
                Assert.Equal(196, img.Width);
            }
        }

        // pay_open_qrcode (3): one query of the given order; its trade_state goes to the result.
        [Fact]
        public void OpenQrCodeReportsTheOrderState()
        {
            var first = Relay.NewDir("interface_type", "2", "flow_no", Flow(), "sell_way", "A", "gen_qrcode_img", "0");
            Relay.Run(first, Relay.Args(""));
            var no = Relay.Result(first, "out_trade_no");
            var url = Relay.Result(first, "code_url");

            var dir = Relay.NewDir("interface_type", "3", "code_url", url, "sell_way", "A");
            Relay.Run(dir, Relay.Args(no));
            Assert.Equal("USERPAYING", Relay.Result(dir, "trade_state"));
            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.True(File.Exists(Path.Combine(dir, "wx_qrcode", no + ".jpg")));

            Relay.PayAtRelay(no);
            Relay.Run(dir, Relay.Args(no));
            Assert.Equal("SUCCESS", Relay.Result(dir, "trade_state"));
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal(Relay.Orders()[no]["transaction_id"], Relay.Result(dir, "transaction_id"));
        }

        // pay_transcancel (4): the order is reversed at the relay; an unknown order is not.
        [Fact]
        public void TransCancelReversesTheOrder()
        {
            var pay = Relay.NewDir("interface_type", "5", "auth_code", "121111111111111111", "flow_no", Flow(), "sell_way", "A");
            Relay.Run(pay, Relay.Args(""));
            var no = Relay.Result(pay, "out_trade_no");

            var dir = Relay.NewDir("interface_type", "4", "sell_way", "A");
            Relay.Run(dir, Relay.Args(no));
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal("REVOKED", Relay.Orders()[no]["state"]);

            Relay.Run(dir, Relay.Args("no-such-order"));
            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.Equal("no-such-order", Relay.Result(dir, "out_trade_no"));
        }
    }
}
